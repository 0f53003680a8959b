/*
 * Language-direction picker. It labels two buttons with the configured languages in opposite
 * order, stores the choice in AppManager.currentGameDictio, then opens the practice list or the
 * game, depending on the mode chosen in the main menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameDictioController : MonoBehaviour {

    public GameObject DictioButton1;
    public GameObject DictioButton2;

    private void Awake()
    {
        // Button 1 shows lang1 above lang2 and button 2 shows the reverse, matching Lang1 and
        // Lang2 in ActionSelected.
        DictioButton1.transform.Find("TopText").GetComponent<Text>().text = ProjectConfig.lang1;
        DictioButton1.transform.Find("BottomText").GetComponent<Text>().text = ProjectConfig.lang2;
        DictioButton2.transform.Find("TopText").GetComponent<Text>().text = ProjectConfig.lang2;
        DictioButton2.transform.Find("BottomText").GetComponent<Text>().text = ProjectConfig.lang1;
    }

    void Start()
    {

    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ActionBack();
        }
    }

    public void ActionBack()
    {
        AppManager.GameMainMenu();
    }

    public void ActionSelected(int dictio)
    {
        // Any value other than 1 selects Lang2.
        if (dictio==1)
        {
            AppManager.currentGameDictio = AppManager.GameDictio.Lang1;
        }
        else
        {
            AppManager.currentGameDictio = AppManager.GameDictio.Lang2;
        }

        if (AppManager.currentGameMode == AppManager.GameMode.Practice)
        {
            AppManager.GamePractice();
        }
        else
        {
            AppManager.GameStart();
        }
    }
}
