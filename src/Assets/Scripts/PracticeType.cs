/*
 * UI handler that stores its word type as AppManager's current type and then calls
 * AppManager.GameStartPractice, with the type already set.
 */
using UnityEngine;

public class PracticeType : MonoBehaviour {

    [System.NonSerialized]
    public WordType type;

    public void ActionSelected()
    {
        AppManager.currentWordType = type;

        Debug.Log(AppManager.currentWordType.type);
        AppManager.GameStartPractice();
    }
}
