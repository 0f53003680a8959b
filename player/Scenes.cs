// The five scenes that AppManager loads by name, built in code with just the objects that the controllers'
// fields and Find calls name, wired as the scenes wire them. Sprites are blank placeholders that carry a name.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// A name not listed builds nothing, leaving an empty scene.
    /// </summary>
    public static void Build(string name)
    {
        if (name == "MainScene")
        {
            BuildMain();
        }
        else if (name == "GameDictioScene")
        {
            BuildDictio();
        }
        else if (name == "GameLevelScene")
        {
            BuildLevels();
        }
        else if (name == "GamePracticeScene")
        {
            BuildPractice();
        }
        else if (name == "GameScene")
        {
            BuildGame();
        }
    }

    private static void BuildMain()
    {
        // The app manager's object is built first, so in every frame pass its messages arrive
        // before the menu's.
        AppManager app = Controller<AppManager>();
        MenuController menu = Controller<MenuController>();
        menu.TextSubtitle = Label(null, "TextSubtitle");
        menu.TextStats = Label(null, "TextStats");
        // Only buttons a script changes are kept in fields; the rest are reached by tapping their
        // method.
        menu.AdsButton = Tap(null, "AdsButton", menu, "ActionRemoveAds", 0);
        Tap(null, "Evolution", menu, "ActionGameEvolution", 0);
        Tap(null, "TimeTrial", menu, "ActionGameTimeTrial", 0);
        Tap(null, "Practice", menu, "ActionGamePractice", 0);
        Tap(null, "Exit", app, "ExitGame", 0);
    }

    private static void BuildDictio()
    {
        GameDictioController dictio = Controller<GameDictioController>();
        // Wired with 1 and 2, so ActionSelected 1 and ActionSelected 2 are told apart by argument.
        dictio.DictioButton1 = Tap(null, "DictioButton1", dictio, "ActionSelected", 1);
        dictio.DictioButton2 = Tap(null, "DictioButton2", dictio, "ActionSelected", 2);
        foreach (GameObject button in new GameObject[] { dictio.DictioButton1, dictio.DictioButton2 })
        {
            // Two empty labels under each button, hidden on screen until filled.
            Label(button, "TopText");
            Label(button, "BottomText");
        }
        Tap(null, "Back", dictio, "ActionBack", 0);
    }

    private static void BuildLevels()
    {
        GameLevelsController levels = Controller<GameLevelsController>();
        levels.TextStars = Label(null, "TextStars");
        GameObject scroll = Add(null, "LevelsScroll");
        ((RectTransform)scroll.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
        levels.LevelsList = Add(scroll, "LevelsList");
        levels.LevelsList.AddComponent<GridLayoutGroup>();
        levels.LevelsList.AddComponent<GridLayoutController>();
        // The prefab is not put in the scene list, so it is neither run nor shown; only clones
        // made by Instantiate join the scene.
        levels.LevelPrefab = new GameObject("LevelPrefab");
        Label(levels.LevelPrefab, "Text");
        for (int i = 1; i <= 3; i++)
        {
            // Each entry starts with three disabled stars.
            Picture(levels.LevelPrefab, "Star" + i, "star_disabled");
        }
        // Added before Wire adds the button parts, so Player.Tap finds this controller first when
        // an entry with no target is tapped.
        levels.LevelPrefab.AddComponent<LevelController>();
        // Argument 0 on every entry, so entries are tapped by their position in the list.
        Wire(levels.LevelPrefab, null, "ActionSelected", 0);
        // A separate Sprite from those on the prefab; the screen tells sprites apart only by name.
        levels.spriteStar = Art("star");
        Tap(null, "Back", levels, "ActionBack", 0);
    }

    private static void BuildPractice()
    {
        GamePracticeController practice = Controller<GamePracticeController>();
        practice.ListPanel = Add(null, "ListPanel");
        // Template like the level prefab: two labels and a PracticeType that receives the tap.
        practice.PracticePrefab = new GameObject("PracticePrefab");
        Label(practice.PracticePrefab, "TextType");
        Label(practice.PracticePrefab, "TextWords");
        practice.PracticePrefab.AddComponent<PracticeType>();
        Wire(practice.PracticePrefab, null, "ActionSelected", 0);
        Tap(null, "Back", practice, "ActionBack", 0);
    }

    private static void BuildGame()
    {
        GameController game = Controller<GameController>();
        game.TopPanelHealth = Add(null, "TopPanelHealth");
        for (int i = 1; i <= 3; i++)
        {
            Picture(game.TopPanelHealth, "Star" + i, "star");
        }
        game.TopPanelLevel = Add(null, "TopPanelLevel");
        Label(game.TopPanelLevel, "TextLevel");
        game.TopPanelStars = Add(null, "TopPanelStars");
        Label(game.TopPanelStars, "TextStars");
        game.TopPanelTimer = Add(null, "TopPanelTimer");
        Label(game.TopPanelTimer, "TextTimer");
        game.TopPanelProgress = Add(null, "TopPanelProgress");
        Label(game.TopPanelProgress, "TextProgress");
        game.TopPanelPause = Tap(null, "TopPanelPause", game, "ActionGamePaused", 0);
        game.TopPanelGramar = Add(null, "TopPanelGramar");
        Label(game.TopPanelGramar, "Text");
        game.WordFlag = Picture(null, "WordFlag", null);
        game.TextWord = Label(null, "TextWord");
        game.TextWordType = Label(null, "TextWordType");
        // Each variant is a container holding a child named Button, wired with 1 to 3, with its
        // label under it; the argument picks the variant since the three children share a name.
        game.VariantButton1 = Add(null, "VariantButton1");
        game.VariantButton2 = Add(null, "VariantButton2");
        game.VariantButton3 = Add(null, "VariantButton3");
        Label(Tap(game.VariantButton1, "Button", game, "ActionVariantSelect", 1), "Text");
        Label(Tap(game.VariantButton2, "Button", game, "ActionVariantSelect", 2), "Text");
        Label(Tap(game.VariantButton3, "Button", game, "ActionVariantSelect", 3), "Text");
        game.TextKnownWords = Label(null, "TextKnownWords");
        game.TextGuessPer = Label(null, "TextGuessPer");
        game.ImageGuessPer = Picture(null, "ImageGuessPer", "stat_same");
        // The pause and game-over panels both wire Restart and Exit to the same methods; Tap sees
        // only active ones, and if both are active the pause panel's come first.
        game.GamePausePanel = Add(null, "GamePausePanel");
        Tap(game.GamePausePanel, "Resume", game, "ActionGameResumed", 0);
        Tap(game.GamePausePanel, "Restart", game, "ActionGameRestart", 0);
        Tap(game.GamePausePanel, "GiveUp", game, "ActionGameOver", 0);
        Tap(game.GamePausePanel, "Exit", game, "ActionGameExit", 0);
        game.GameOverPanel = Add(null, "GameOverPanel");
        Tap(game.GameOverPanel, "Restart", game, "ActionGameRestart", 0);
        Tap(game.GameOverPanel, "Exit", game, "ActionGameExit", 0);
        game.GameFinishPanel = Add(null, "GameFinishPanel");
        Tap(game.GameFinishPanel, "Continue", game, "ActionGameContinue", 0);
        // Sprites kept for scripts to swap in; each Art call makes a new Sprite carrying only its
        // name.
        game.SpriteStatSame = Art("stat_same");
        game.SpriteStatDown = Art("stat_down");
        game.SpriteStatUp = Art("stat_up");
        game.SpriteStarDisabled = Art("star_disabled");
        game.SpriteStar = Art("star");
        game.SpriteFlag1 = Art("flag_english");
        game.SpriteFlag2 = Art("flag_romanian");
    }

    /// <summary>
    /// Each controller sits on its own root object named after its type, e.g. GameController.
    /// </summary>
    private static T Controller<T>() where T : MonoBehaviour, new()
    {
        return Add(null, typeof(T).Name).AddComponent<T>();
    }

    /// <summary>
    /// Only parentless objects go in the scene list; children are reached through their parent's
    /// transform.
    /// </summary>
    private static GameObject Add(GameObject parent, string name)
    {
        GameObject obj = new GameObject(name);
        if (parent == null)
        {
            GameObject.scene.Add(obj);
        }
        else
        {
            obj.transform.SetParent(parent.transform);
        }
        return obj;
    }

    /// <summary>
    /// The text starts empty, so the label is hidden on screen until a script sets it.
    /// </summary>
    private static GameObject Label(GameObject parent, string name)
    {
        GameObject obj = Add(parent, name);
        obj.AddComponent<Text>();
        return obj;
    }

    /// <summary>
    /// A null name leaves the image without a sprite, as WordFlag starts.
    /// </summary>
    private static GameObject Picture(GameObject parent, string name, string sprite)
    {
        GameObject obj = Add(parent, name);
        obj.AddComponent<Image>().sprite = sprite == null ? null : Art(sprite);
        return obj;
    }

    private static GameObject Tap(GameObject parent, string name, MonoBehaviour target, string method, int arg)
    {
        return Wire(Add(parent, name), target, method, arg);
    }

    /// <summary>
    /// Adds Button, Image and OnClick after whatever the object already has; a null target means
    /// the object's own behaviour is called.
    /// </summary>
    private static GameObject Wire(GameObject obj, MonoBehaviour target, string method, int arg)
    {
        obj.AddComponent<Button>();
        obj.AddComponent<Image>();
        OnClick onClick = obj.AddComponent<OnClick>();
        onClick.target = target;
        onClick.method = method;
        onClick.arg = arg;
        return obj;
    }

    private static Sprite Art(string name)
    {
        Sprite sprite = new Sprite();
        sprite.name = name;
        return sprite;
    }
}
