/*
 * Runs one quiz session in GameScene. Awake loads the dictionary and saved player data. Start asks
 * Dictio for a Level that matches AppManager's static mode settings, sets up the top panels for
 * that mode and shows the first question. A button press goes through ActionVariantSelect, which
 * locks the buttons, scores the answer in OnAnswer, colours the pressed button and starts
 * CheckGameState. After two half-second waits, either the next word appears and the buttons
 * unlock, or the session ends on the finish or game-over panel. Speed mode adds a countdown that
 * ticks once per second. Pausing and ending set Time.timeScale to 0, which also halts the scaled
 * WaitForSeconds delays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
    public GameObject TextWord;
    public GameObject TextWordType;
    public GameObject VariantButton1;
    public GameObject VariantButton2;
    public GameObject VariantButton3;

    public GameObject TopPanelHealth;
    public GameObject TopPanelLevel;
    public GameObject TopPanelStars;
    public GameObject TopPanelTimer;
    public GameObject TopPanelProgress;
    public GameObject TopPanelPause;
    public GameObject TopPanelGramar;

    public GameObject GamePausePanel;
    public GameObject GameOverPanel;
    public GameObject GameFinishPanel;

    public GameObject TextKnownWords;
    public GameObject TextGuessPer;
    public GameObject ImageGuessPer;
    public GameObject WordFlag;

    /// <summary>
    /// Found under TopPanelTimer in Awake; the countdown writes its value into this child's Text.
    /// </summary>
    private Transform TextTimer;

    public Sprite SpriteStatSame;
    public Sprite SpriteStatDown;
    public Sprite SpriteStatUp;
    public Sprite SpriteStarDisabled;
    public Sprite SpriteStar;
    public Sprite SpriteFlag1;
    public Sprite SpriteFlag2;

    private GameWord currentWord;
    private Level currentLevel;

    /// <summary>
    /// Seconds left in Speed mode: starts at 60, gains bonusTime per correct answer and is capped
    /// at 120.
    /// </summary>
    private int timer;
    private int bonusTime = 3;
    /// <summary>
    /// Lives in Evolution: each wrong answer removes one, down to 0; zero ends the game, and the
    /// stars left are saved as the level's score.
    /// </summary>
    private int stars = 3;
    private PlayerData playerData;
    /// <summary>
    /// Percentage of correct answers in this session, truncated to an int.
    /// </summary>
    private int evolutionMeter = 0;
    /// <summary>
    /// These counters are floats so that the ratio in OnAnswer divides in floating point rather
    /// than as integers.
    /// </summary>
    private float goodAnswers = 0;
    private float badAnswers = 0;

    private void Awake()
    {
        Dictio.instance.Init();
        // The lookup is by name, so renaming the TextTimer child breaks the countdown display.
        TextTimer = TopPanelTimer.transform.Find("TextTimer");
        playerData = Prefs.Load<PlayerData>("PlayerData", new PlayerData());
        TextKnownWords.GetComponent<Text>().text = playerData.knownWords.Count + " known words";
        TextGuessPer.GetComponent<Text>().text = evolutionMeter + " %";
        AppManager.InitAds();

        if (AppManager.currentGameMode != AppManager.GameMode.Evolution)
        {
            WordFlag.SetActive(false);
        }

        // Eight-digit hex strings include alpha; these colours mark the pressed button as right or
        // wrong.
        colorWrong = UiController.GetColor("#FF9999FF");
        colorRight = UiController.GetColor("#47B84EFF");
    }

    void Start()
    {
        // All arguments come from AppManager statics that the menu scenes set before loading this
        // scene.
        currentLevel = Dictio.instance.GameStart(AppManager.currentGameMode, AppManager.currentGameDictio,
            AppManager.currentLevel,AppManager.currentWordType);
        SetGameMode();
        PopulateWord();

        timer = 60;
        // Time.timeScale is global, and the pause, game-over and finish paths leave it at 0 across
        // scene loads, so it is restored here.
        Time.timeScale = 1;
        evolutionMeter = 0;
        goodAnswers = 0;
        badAnswers = 0;
        GamePausePanel.SetActive(false);
        GameOverPanel.SetActive(false);
        GameFinishPanel.SetActive(false);
        // Only Speed mode runs a countdown.
        if (AppManager.currentGameMode == AppManager.GameMode.Speed)
        {
            StartCoroutine(UpdateTimer());
        }
        EnableControls(true);
    }

    private void SetGameMode()
    {
        // Every top panel is hidden first, then only the set for the current mode is turned on.
        TopPanelHealth.SetActive(false);
        TopPanelProgress.SetActive(false);
        TopPanelLevel.SetActive(false);
        TopPanelTimer.SetActive(false);
        TopPanelStars.SetActive(false);
        TopPanelPause.SetActive(false);
        TopPanelGramar.SetActive(false);

        if (AppManager.currentGameMode == AppManager.GameMode.Evolution)
        {
            TopPanelHealth.SetActive(true);
            TopPanelProgress.SetActive(true);
            TopPanelLevel.SetActive(true);
        }
        else if (AppManager.currentGameMode == AppManager.GameMode.Speed)
        {
            TopPanelStars.SetActive(true);
            TopPanelTimer.SetActive(true);
            TopPanelPause.SetActive(true);
        }
        else if (AppManager.currentGameMode == AppManager.GameMode.Practice)
        {
            TopPanelGramar.SetActive(true);
            // Practice answers never add known words (see OnAnswer), so the counter is hidden.
            TextKnownWords.SetActive(false);
        }
        UpdateProgress();
    }

    private void PopulateWord()
    {
        currentWord = Dictio.instance.GetNewWord();

        TextWord.GetComponent<Text>().text = currentWord.getWord();
        TextWordType.GetComponent<Text>().text ="{" + currentWord.getHint() + "}";
        VariantButton1.transform.Find("Button").Find("Text").GetComponent<Text>().text = currentWord.getVariant1();
        VariantButton2.transform.Find("Button").Find("Text").GetComponent<Text>().text = currentWord.getVariant2();
        VariantButton3.transform.Find("Button").Find("Text").GetComponent<Text>().text = currentWord.getVariant3();

        // Clears the right/wrong colour left over from the previous answer.
        VariantButton1.transform.Find("Button").GetComponent<Image>().color = UiController.GetColor("#ffffffff");
        VariantButton2.transform.Find("Button").GetComponent<Image>().color = UiController.GetColor("#ffffffff");
        VariantButton3.transform.Find("Button").GetComponent<Image>().color = UiController.GetColor("#ffffffff");

        // The flag shows which language the question is in; Awake hides it outside Evolution,
        // where the direction never changes.
        WordFlag.GetComponent<Image>().sprite = currentWord.lang == AppManager.GameDictio.Lang1 ? SpriteFlag1 : SpriteFlag2;
    }

    private void UpdateProgress()
    {
        if (AppManager.currentGameMode == AppManager.GameMode.Evolution)
        {
            UpdateLevelStars();
            TopPanelLevel.transform.Find("TextLevel").GetComponent<Text>().text = currentLevel.level.ToString();
            // Shows correct answers over level size, for example "7/30".
            TopPanelProgress.transform.Find("TextProgress").GetComponent<Text>().text = currentLevel.progress + "/" + currentLevel.getSize();
        }
        else if (AppManager.currentGameMode == AppManager.GameMode.Speed)
        {
            // In Speed mode the stars panel shows the number of correct answers, not lives.
            TopPanelStars.transform.Find("TextStars").GetComponent<Text>().text = currentLevel.progress.ToString();
        }
        else if (AppManager.currentGameMode == AppManager.GameMode.Practice)
        {
            TopPanelGramar.transform.Find("Text").GetComponent<Text>().text = currentLevel.progress + "/" + currentLevel.getSize();
        }
    }

    private void EnableControls(bool enabled)
    {
        VariantButton1.transform.Find("Button").GetComponent<Button>().interactable = enabled;
        VariantButton2.transform.Find("Button").GetComponent<Button>().interactable = enabled;
        VariantButton3.transform.Find("Button").GetComponent<Button>().interactable = enabled;
    }

    /// <summary>
    /// Any variant other than 2 or 3 falls back to the first button.
    /// </summary>
    private void GameVariantResult(bool isCorrect, int variant)
    {
        GameObject button = VariantButton1;
        if (variant == 2)
        {
            button = VariantButton2;
        }
        else if (variant == 3)
        {
            button = VariantButton3;
        }

        OnAnswer(isCorrect);

        if (isCorrect)
        {
            button.transform.Find("Button").GetComponent<Image>().color = colorRight;
        }
        else
        {
            button.transform.Find("Button").GetComponent<Image>().color = colorWrong;
        }

        // The end-of-round check starts only after the button colour is set, so the feedback is
        // visible during the wait.
        StartCoroutine(CheckGameState(isCorrect));
    }

    private Color colorWrong;
    private Color colorRight;

    /// <summary>
    /// Example: 3 good and 1 bad give 3/4*100 = 75; one more wrong answer gives 3/5*100 = 60, so
    /// the arrow turns down. The divisor is never zero, because one counter was just incremented.
    /// </summary>
    private void OnAnswer(bool isCorrect)
    {
        goodAnswers += (isCorrect ? 1 : 0);
        badAnswers += (isCorrect ? 0 : 1);

        int prevEvo = evolutionMeter;

        evolutionMeter = (int)((goodAnswers / (badAnswers + goodAnswers)) * 100);

        TextGuessPer.GetComponent<Text>().text = evolutionMeter +" %";

        if (prevEvo>evolutionMeter)
        {
            ImageGuessPer.GetComponent<Image>().sprite = SpriteStatDown;
        }else if(prevEvo<evolutionMeter)
        {
            ImageGuessPer.GetComponent<Image>().sprite = SpriteStatUp;
        }
        else
        {
            ImageGuessPer.GetComponent<Image>().sprite = SpriteStatSame;
        }

        // Practice advances on every answer, so a round ends after one pass through the words; the
        // other modes advance only on correct answers.
        if (AppManager.currentGameMode == AppManager.GameMode.Practice)
        {
            currentLevel.progress++;
        }
        else
        {
            if (isCorrect)
            {
                currentLevel.progress++;
                timer += bonusTime;
                timer = Mathf.Min(120,timer);
                playerData.AddWord(currentWord.dbWord);
                TextKnownWords.GetComponent<Text>().text = playerData.knownWords.Count + " known words";
                // Saved at once, so a newly known word survives leaving in the middle of a game.
                Prefs.Save<PlayerData>("PlayerData", playerData);
            }
        }
    }

    /// <summary>
    /// Stars drop on wrong answers in every mode, but only Evolution ends on zero stars; every mode
    /// finishes once progress reaches the level size. In Speed, over all words, that means
    /// answering every word correctly before time runs out.
    /// </summary>
    IEnumerator CheckGameState(bool isCorrect)
    {
        if (isCorrect == false)
        {
            stars = stars > 0 ? stars - 1 : 0;
        }
        UpdateProgress();

        // Keeps the coloured feedback visible; DeployNextWord adds another half second, so a full
        // second passes between the answer and the next word.
        yield return new WaitForSeconds(0.5f);

        bool gameFinished = false;
        bool gameOver = false;
        if (AppManager.currentGameMode == AppManager.GameMode.Evolution)
        {
            if (stars == 0)
            {
                gameOver = true;
            }else if (currentLevel.progress >= currentLevel.getSize())
            {
                gameFinished = true;
            }
        }else if (currentLevel.progress >= currentLevel.getSize())
        {
            gameFinished = true;
        }

        if (gameOver)
        {
            // The buttons stay locked, because the controls are re-enabled only in DeployNextWord.
            GameOver();
        }
        else if (gameFinished)
        {
            GameFinished();
        }
        else
        {
            StartCoroutine(DeployNextWord());
        }
    }

    IEnumerator DeployNextWord()
    {
        yield return new WaitForSeconds(0.5f);
        PopulateWord();
        EnableControls(true);
    }

    /// <summary>
    /// For Evolution, raises the highest finished level and stores the best star count for the
    /// level, never lowering a previous score; Speed and Practice only show the panel.
    /// </summary>
    private void GameFinished()
    {
        if (AppManager.currentGameMode == AppManager.GameMode.Evolution)
        {
            if (currentLevel.level > playerData.level)
            {
                // GameLevelsController unlocks levels up to one beyond this value.
                playerData.level = currentLevel.level;
            }

            LevelData currentLevelData = playerData.getLevelData(currentLevel.level);
            if (currentLevelData == null)
            {
                currentLevelData = new LevelData();
            }
            currentLevelData.level = currentLevel.level;
            currentLevelData.stars = currentLevelData.stars < stars ? stars : currentLevelData.stars;
            playerData.addLevelData(currentLevelData);

            Prefs.Save<PlayerData>("PlayerData", playerData);
        }
        Time.timeScale = 0;
        GameFinishPanel.SetActive(true);
    }

    /// <summary>
    /// Example: with stars at 2, Star1 and Star2 light up and Star3 stays disabled.
    /// </summary>
    private void UpdateLevelStars()
    {
        TopPanelHealth.transform.Find("Star1").GetComponent<Image>().sprite = SpriteStarDisabled;
        TopPanelHealth.transform.Find("Star2").GetComponent<Image>().sprite = SpriteStarDisabled;
        TopPanelHealth.transform.Find("Star3").GetComponent<Image>().sprite = SpriteStarDisabled;
        if (stars>0)
        {
            TopPanelHealth.transform.Find("Star1").GetComponent<Image>().sprite = SpriteStar;
        }
        if (stars > 1)
        {
            TopPanelHealth.transform.Find("Star2").GetComponent<Image>().sprite = SpriteStar;
        }
        if (stars > 2)
        {
            TopPanelHealth.transform.Find("Star3").GetComponent<Image>().sprite = SpriteStar;
        }
    }

    private void GameOver()
    {
        ActionGameOver();
    }

    /// <summary>
    /// The buttons lock first, so a second tap cannot be scored while feedback is showing. The
    /// choice is judged by text, so a distractor whose text equals the correct translation also
    /// counts as right.
    /// </summary>
    public void ActionVariantSelect(int variant)
    {
        EnableControls(false);
        if (variant==1 && currentWord.getTrans() == currentWord.getVariant1())
        {
            GameVariantResult(true, variant);
        }else if (variant == 2 && currentWord.getTrans() == currentWord.getVariant2())
        {
            GameVariantResult(true, variant);
        }
        else if (variant == 3 && currentWord.getTrans() == currentWord.getVariant3())
        {
            GameVariantResult(true, variant);
        }
        else
        {
            GameVariantResult(false, variant);
        }
    }

    public void ActionGameOver()
    {
        Time.timeScale = 0;
        GameOverPanel.SetActive(true);
    }

    public void ActionGamePaused()
    {
        Time.timeScale = 0;
        GamePausePanel.SetActive(true);
        // Progress is saved on pause, since the app may be closed from this state.
        Prefs.Save<PlayerData>("PlayerData", playerData);
    }

    public void ActionGameExit()
    {
        AppManager.GameExitToMainMenu();
    }

    /// <summary>
    /// Returns to the screen where the mode started: the level grid, the practice list, or the main
    /// menu for Speed.
    /// </summary>
    public void ActionGameContinue()
    {
        AppManager.ShowInterstitialAds();
        if (AppManager.currentGameMode == AppManager.GameMode.Evolution)
        {
            AppManager.GameLevel();
        }else if (AppManager.currentGameMode == AppManager.GameMode.Practice)
        {
            AppManager.GamePractice();
        }
        else
        {
            AppManager.GameMainMenu();
        }
    }

    public void ActionGameResumed()
    {
        Time.timeScale = 1;
        GamePausePanel.SetActive(false);
    }

    public void ActionGameRestart()
    {
        AppManager.GameRestart();
    }

    private void Update()
    {
        // Escape leaves the game from the end panels, and otherwise toggles pause.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if(GameOverPanel.activeSelf || GameFinishPanel.activeSelf)
            {
                ActionGameExit();
            }else if (GamePausePanel.activeSelf)
            {
                ActionGameResumed();
            }
            else
            {
                ActionGamePaused();
            }
        }
    }

    /// <summary>
    /// Waits in scaled time, so pausing freezes the countdown. At 0 it calls GameOver and steps to
    /// -1 without waiting, which ends the loop. A bonus added during the wait keeps it running
    /// longer.
    /// </summary>
    IEnumerator UpdateTimer()
    {
        while (timer >= 0)
        {
            TextTimer.GetComponent<Text>().text = timer.ToString();
            if (timer==0)
            {
                GameOver();
                timer--;
            }
            else
            {
                yield return new WaitForSeconds(1);
                timer--;
            }
        }
    }
}
