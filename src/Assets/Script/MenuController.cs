/*
 * Main menu. It shows the language pair and the known-word count from saved player data, hides the
 * remove-ads button when ads are off and shows a banner. Each mode button sets
 * AppManager.currentGameMode before moving on. Evolution goes straight to level selection, while
 * Speed and Practice first open the language picker.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuController : MonoBehaviour
{
    public GameObject TextSubtitle;
    public GameObject TextStats;
    public GameObject AdsButton;

    private void Awake()
    {
        TextSubtitle.GetComponent<Text>().text = ProjectConfig.lang1 +" - "+ ProjectConfig.lang2;
        PlayerData playerData = Prefs.Load<PlayerData>("PlayerData", new PlayerData());
        TextStats.GetComponent<Text>().text = playerData.knownWords.Count + " known words";

        if (!BrivirixApp.instance.showAds())
        {
            AdsButton.SetActive(false);
        }
    }

    void Start()
    {
        AppManager.ShowBannerAds();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // On the main menu, Escape quits the application.
            Application.Quit();
        }
    }

    public void ActionRemoveAds()
    {
        BrivirixApp.instance.removeAdsLink();
    }

    public void ActionGameEvolution()
    {
        AppManager.currentGameMode = AppManager.GameMode.Evolution;
        AppManager.GameLevel();
    }

    public void ActionGameTimeTrial()
    {
        AppManager.currentGameMode = AppManager.GameMode.Speed;
        AppManager.GameDictionary();
    }

    public void ActionGamePractice()
    {
        AppManager.currentGameMode = AppManager.GameMode.Practice;
        AppManager.GameDictionary();
    }

    private static string GetStreamingAssetsPath()
    {
        return "jar:file://" + Application.dataPath + "/../com.brivirix.jeweline/";
    }
}
