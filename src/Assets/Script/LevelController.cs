/*
 * Level grid button: stores its level number in AppManager, then starts the game scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelController : MonoBehaviour {

    public int level;
   
    void Start()
    {

    }

    void Update()
    {

    }

    public void ActionSelected()
    {
        AppManager.currentLevel = level;
        AppManager.GameStart();
    }
}
