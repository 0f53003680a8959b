// The player host: does the engine's part for the scripts on the engine stand-in in stubs/. It builds each
// scene in code (Scenes), calls Awake, Start, Update and FixedUpdate, steps the coroutines with game time,
// turns the lines of standard input into taps and keys, and prints the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// What a button is wired to in the scene: a public method of a behaviour, with its int argument.
// With no target, the behaviour on the button's own object (a list entry).
public class OnClick : Component
{
    public MonoBehaviour target;
    public string method;
    /// <summary>
    /// Passed when the method takes one parameter, and matched by Tap against the number typed
    /// after the name, so 0 marks an entry picked by position.
    /// </summary>
    public int arg;
}

public class Player
{
    /// <summary>
    /// Game seconds per frame before Time.timeScale applies; wait turns seconds into frames with
    /// it, so wait 1.5 runs 75 frames.
    /// </summary>
    public const float FrameTime = 0.02f;

    public string sceneName;
    /// <summary>
    /// Behaviours already sent Awake or Start; LoadScene empties both, so each is sent once per
    /// scene load.
    /// </summary>
    private HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>();
    private HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

    /// <summary>
    /// Prefs are loaded before the first scene is built, so the scripts' Awake and Start read saved
    /// values; Time.frameCount is not reset here.
    /// </summary>
    public Player(string persistentDataPath)
    {
        Application.dataPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Assets");
        Application.persistentDataPath = persistentDataPath;
        Application.quitting = false;
        PlayerPrefs.Load();
        Time.timeScale = 1;
        Time.time = 0;
        LoadScene("MainScene");
    }

    public static void Main()
    {
        string prefs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "unity3d", "Brivirix", "eng_rou");
        Player player = new Player(prefs);
        Console.Write(player.Screen());
        string line;
        // Runs until a script sets Application.quitting or standard input ends, printing any
        // message from Command and then the screen again.
        while (!Application.quitting && (line = Console.ReadLine()) != null)
        {
            string said = player.Command(line);
            if (said != null)
            {
                Console.WriteLine(said);
            }
            Console.Write(player.Screen());
        }
        player.Stop();
    }

    // The engine saves the prefs when the player ends.
    public void Stop()
    {
        PlayerPrefs.Save();
    }

    /// <summary>
    /// The pending request is cleared first so it is not served twice, and old objects, coroutines
    /// and Awake/Start records go before the new scene is built and given its first frame.
    /// </summary>
    private void LoadScene(string name)
    {
        sceneName = name;
        SceneManager.sceneToLoad = null;
        GameObject.scene.Clear();
        Coroutine.running.Clear();
        awoken.Clear();
        started.Clear();
        Scenes.Build(name);
        RunFrame();
    }

    public void RunFrame()
    {
        Time.frameCount++;
        Time.deltaTime = FrameTime * Time.timeScale;
        Time.time += Time.deltaTime;
        // Repeats until a pass wakes nobody, since an Awake can Instantiate objects whose
        // behaviours must also wake before any Start.
        bool woken = true;
        while (woken)
        {
            woken = false;
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (awoken.Add(behaviour))
                {
                    Send(behaviour, "Awake");
                    woken = true;
                }
            }
        }
        foreach (MonoBehaviour behaviour in Behaviours())
        {
            if (started.Add(behaviour))
            {
                Send(behaviour, "Start");
            }
        }
        // FixedUpdate is sent once per frame, just before Update, whatever the time scale.
        foreach (MonoBehaviour behaviour in Behaviours())
        {
            Send(behaviour, "FixedUpdate");
            Send(behaviour, "Update");
        }
        // Coroutines run after the Updates; one that StartCoroutine already stepped this frame
        // waits for the next.
        Coroutine.StepDue();
        // A key lasts one frame: set by Command, seen by this frame's Updates, cleared here.
        Input.keyDown = KeyCode.None;
        // LoadScene runs the new scene's first frame at once, and another change asked for there
        // is served the same way.
        if (SceneManager.sceneToLoad != null)
        {
            LoadScene(SceneManager.sceneToLoad);
        }
    }

    // NAME [n] taps a button, Escape presses the back key, wait S lets S seconds pass; each runs frames.
    public string Command(string line)
    {
        // An empty line runs no frame and prints nothing.
        string[] words = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return null;
        }
        if (words[0] == "Escape")
        {
            Input.keyDown = KeyCode.Escape;
            RunFrame();
            return null;
        }
        if (words[0] == "wait")
        {
            int frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / FrameTime);
            // Stops early once a script quits.
            for (int i = 0; i < frames && !Application.quitting; i++)
            {
                RunFrame();
            }
            return null;
        }
        // Any other first word is a method name with an optional number; a failed tap gives a
        // message for Main to print.
        return Tap(words[0], words.Length > 1 ? int.Parse(words[1]) : 0) ? null : "Nothing to tap: " + line;
    }

    // The button wired with argument n, else the n-th of the buttons wired to the method (list entries).
    private bool Tap(string method, int n)
    {
        List<OnClick> found = new List<OnClick>();
        OnClick tapped = null;
        foreach (GameObject obj in ActiveObjects())
        {
            OnClick onClick = obj.GetComponent<OnClick>();
            if (onClick != null && onClick.method == method)
            {
                found.Add(onClick);
                // A nonzero n first picks by wired argument; with several matches the last in tree
                // order wins.
                if (n != 0 && onClick.arg == n)
                {
                    tapped = onClick;
                }
            }
        }
        // Otherwise n counts from 1, and 0 or less means the first: level entries are all wired
        // with 0, so ActionSelected 3 taps the third entry shown, and an n past the count taps
        // nothing.
        if (tapped == null && n <= found.Count && found.Count > 0)
        {
            tapped = found[Math.Max(n, 1) - 1];
        }
        // A disabled button counts as not found.
        if (tapped == null || !tapped.GetComponent<Button>().interactable)
        {
            return false;
        }
        // Scenes adds an entry's controller before Wire adds the button parts, so GetComponent
        // finds the controller first.
        MonoBehaviour target = tapped.target != null ? tapped.target : tapped.GetComponent<MonoBehaviour>();
        MethodInfo info = target.GetType().GetMethod(method);
        info.Invoke(target, info.GetParameters().Length == 1 ? new object[] { tapped.arg } : null);
        // The call itself runs between frames; one frame follows so its effects and any scene
        // change show before the screen is printed.
        RunFrame();
        return true;
    }

    public string Screen()
    {
        StringBuilder screen = new StringBuilder("== " + sceneName + " ==\n");
        foreach (GameObject obj in ActiveObjects())
        {
            string shown = "";
            foreach (Component component in obj.GetComponents())
            {
                Text text = component as Text;
                Image image = component as Image;
                OnClick onClick = component as OnClick;
                Button button = component as Button;
                GridLayoutGroup grid = component as GridLayoutGroup;
                if (text != null && text.text != "")
                {
                    shown += " " + text.text + ColorName(text.color);
                }
                if (image != null)
                {
                    // Shown as the sprite name in angle brackets, e.g. TopPanelHealth/Star1:
                    // <star>, plus the colour.
                    shown += (image.sprite != null ? " <" + image.sprite.name + ">" : "") + ColorName(image.color);
                }
                if (onClick != null)
                {
                    // Shows what a command types: [ActionVariantSelect 2] is tapped with
                    // ActionVariantSelect 2.
                    shown += " [" + onClick.method + (onClick.arg != 0 ? " " + onClick.arg : "") + "]";
                }
                if (button != null && !button.interactable)
                {
                    shown += " (disabled)";
                }
                if (grid != null)
                {
                    shown += " cells " + grid.cellSize;
                }
            }
            // An object with nothing to show is left out, but its children are still listed under
            // their full path.
            if (shown != "")
            {
                screen.Append(PathOf(obj.transform) + ":" + shown + "\n");
            }
        }
        return screen.ToString();
    }

    private static string ColorName(Color color)
    {
        if (color.r == 1 && color.g == 1 && color.b == 1 && color.a == 1)
        {
            return "";
        }
        // RGBA in hex, each channel rounded from 0..1: r 1, g 0, b 0, a 0.5 gives #FF000080, as
        // 127.5 rounds to even 128.
        return string.Format(" #{0:X2}{1:X2}{2:X2}{3:X2}", (int)Math.Round(color.r * 255), (int)Math.Round(color.g * 255),
            (int)Math.Round(color.b * 255), (int)Math.Round(color.a * 255));
    }

    private static string PathOf(Transform transform)
    {
        // Names from the root down, e.g. VariantButton2/Button/Text.
        return transform.parent == null ? transform.gameObject.name : PathOf(transform.parent) + "/" + transform.gameObject.name;
    }

    private static void Send(MonoBehaviour behaviour, string message)
    {
        // Message methods may be private; ones with parameters are skipped, a missing one is not
        // called, and an exception inside comes out wrapped in TargetInvocationException.
        MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (method != null && method.GetParameters().Length == 0)
        {
            method.Invoke(behaviour, null);
        }
    }

    /// <summary>
    /// A fresh list, so behaviours created while messages are sent do not disturb the caller's
    /// loop; the next call picks them up.
    /// </summary>
    private static List<MonoBehaviour> Behaviours()
    {
        List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        foreach (GameObject obj in ActiveObjects())
        {
            foreach (Component component in obj.GetComponents())
            {
                if (component is MonoBehaviour)
                {
                    behaviours.Add((MonoBehaviour)component);
                }
            }
        }
        return behaviours;
    }

    // The scene's active objects, each before its children.
    private static List<GameObject> ActiveObjects()
    {
        List<GameObject> objects = new List<GameObject>();
        foreach (GameObject root in GameObject.scene.ToArray())
        {
            // A clone made by Instantiate stays in the scene list after a script parents it, so
            // only parentless entries are walked, and such a clone is reached once, through its
            // parent.
            if (root.transform.parent == null)
            {
                AddActive(root, objects);
            }
        }
        return objects;
    }

    private static void AddActive(GameObject obj, List<GameObject> objects)
    {
        // An inactive or destroyed object hides its whole subtree.
        if (!obj.activeSelf || obj.destroyed)
        {
            return;
        }
        objects.Add(obj);
        for (int i = 0; i < obj.transform.childCount; i++)
        {
            AddActive(obj.transform.GetChild(i).gameObject, objects);
        }
    }
}
