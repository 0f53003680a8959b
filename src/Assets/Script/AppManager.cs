/*
 * Holds the session's choices in static fields (mode, language direction, difficulty, word type,
 * level) and routes every scene change through static helpers. Menus set these fields first and
 * then load a scene that reads them. Ad setup and display are wrapped here too: each ad call first
 * checks whether ads are enabled, and the helpers that leave or restart a game try to show an
 * interstitial before loading.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class AppManager : MonoBehaviour
{
    /// <summary>
    /// Only the first instance to wake is stored here; a later one leaves the reference unchanged.
    /// </summary>
    public static AppManager instance;
    public static GameMode currentGameMode;
    public static GameDictio currentGameDictio;
    public static GameDifficulty currentGameDifficulty=GameDifficulty.Normal;
    public static WordType currentWordType;
    /// <summary>
    /// Evolution level number, starting at 1; LevelController sets it before GameStart and Dictio
    /// reads it to pick that level's words.
    /// </summary>
    public static int currentLevel = 1;

    public enum GameMode
    {
        Evolution,
        Speed,
        Practice
    }

    public enum GameDictio
    {
        Lang1,
        Lang2
    }

    public enum GameDifficulty
    {
        Hard,
        Normal,
        Easy,
        None
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        Prefs.SetVersion("1.0");
        InitAds();
    }

    public void Start()
    {

    }

    public static void InitAds()
    {
        if (BrivirixApp.instance.showAds())
        {
            admob.Admob ads = admob.Admob.Instance();
            ads.initAdmob(ProjectConfig.adUnitIdBanner, ProjectConfig.adUnitId);
            string[] keywords = new string[] { "game", "crash", "casual game", "language", "learning", "puzzle", "arcade", "quiz", "app" };
            ads.setKeywords(keywords);
            ads.loadInterstitial();
        }
    }

    /// <summary>
    /// If no interstitial is ready, this only requests one so that a later call can show it; the
    /// current transition goes ahead without an ad.
    /// </summary>
    public static void ShowInterstitialAds()
    {
        if (BrivirixApp.instance.showAds())
        {
            if(admob.Admob.Instance().isInterstitialReady())
            {
                admob.Admob.Instance().showInterstitial();
            }
            else
            {
                admob.Admob.Instance().loadInterstitial();
            }
        }
    }

    public static void ShowBannerAds()
    {
        if (BrivirixApp.instance.showAds())
        {
            admob.Admob.Instance().showNativeBannerRelative(admob.AdSize.Banner, admob.AdPosition.BOTTOM_CENTER, 0, ProjectConfig.adUnitIdNative,
                "defaultNativeBanner");
        }
    }

    public static void GameExitToMainMenu()
    {
        ShowInterstitialAds();
        SceneManager.LoadScene("MainScene");
    }

    public static void GameMainMenu()
    {
        SceneManager.LoadScene("MainScene");
    }

    public static void GameReplay()
    {
        ShowInterstitialAds();
        SceneManager.LoadScene("GameScene");
    }

    public static void GameRestart()
    {
        ShowInterstitialAds();
        SceneManager.LoadScene("GameScene");
    }

    public static void GameDictionary()
    {
        SceneManager.LoadScene("GameDictioScene");
    }

    public static void GameLevel()
    {
        SceneManager.LoadScene("GameLevelScene");
    }

    public static void GameStart()
    {
        // Cleared so that Dictio.GameStart falls back to word type 1 if Practice mode is active,
        // while GameStartPractice keeps whatever type was set.
        currentWordType = null;
        SceneManager.LoadScene("GameScene");
    }

    public static void GameStartPractice()
    {
        currentGameMode = GameMode.Practice;
        SceneManager.LoadScene("GameScene");
    }

    public static void GamePractice()
    {
        SceneManager.LoadScene("GamePracticeScene");
    }

    public static void GameOver()
    {
        // Takes the same path as exiting to the menu, including the interstitial attempt.
        GameExitToMainMenu();
    }

    public static void ExitGame()
    {
        Application.Quit();
    }
}
