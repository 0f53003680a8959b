/*
 * Lists every grammar word type from Dictio as a practice entry showing its label and word count.
 * The WordType is attached to each entry's PracticeType component. Escape or the back action
 * returns to the main menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GamePracticeController : MonoBehaviour {

    public GameObject ListPanel;
    public GameObject PracticePrefab;

    private void Awake()
    {
        InitList();
    }
	
    private void InitList()
    {
        UiController.DestroyChildren(ListPanel.transform);

        // Makes sure the word types are loaded even when this scene is the first to need them.
        Dictio.instance.Init();

        foreach (WordType tip in Dictio.instance.words_types)
        {
            GameObject practice = Object.Instantiate(PracticePrefab, new Vector3(0, 0,-1), Quaternion.identity);
            practice.transform.SetParent(ListPanel.transform);
            practice.transform.Find("TextType").GetComponent<Text>().text = tip.typeLabel;
            practice.transform.Find("TextWords").GetComponent<Text>().text = tip.count+" words";
            practice.transform.GetComponent<PracticeType>().type = tip;
        }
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
}
