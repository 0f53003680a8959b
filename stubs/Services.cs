// Stand-in for Unity's player services (Time, Input, Screen, Application, Debug, SceneManager): plain
// state that the player host advances and reads, as the engine does. OpenURL prints the URL; no store is opened.
using System;

namespace UnityEngine
{
    public enum KeyCode
    {
        None,
        Escape
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float timeScale = 1;
        public static int frameCount;
    }

    public static class Input
    {
        public static KeyCode keyDown = KeyCode.None;

        public static bool GetKeyDown(KeyCode key)
        {
            return keyDown == key;
        }
    }

    public static class Screen
    {
        public static int width = 720;
        public static int height = 1280;
    }

    public static class Application
    {
        public static string dataPath;
        public static string persistentDataPath;
        public static bool quitting;

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
        }

        /// <summary>
        /// In a Unity player, Quit closes the application; this stub only sets quitting.
        /// </summary>
        public static void Quit()
        {
            quitting = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + message);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static string sceneToLoad;

        public static void LoadScene(string sceneName)
        {
            sceneToLoad = sceneName;
        }
    }
}
