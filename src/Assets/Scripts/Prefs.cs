/*
 * Stores an app version string and serializable objects in PlayerPrefs, the objects as JSON text
 * under a caller-chosen key, with loads returning a default when the key is absent.
 */
using System;
using System.Text;
using UnityEngine;


public class Prefs {

	public static void SetVersion(String version){
		PlayerPrefs.SetString("AppVersion", version);
		PlayerPrefs.Save();
	}

	public static String GetVersion(){
		return PlayerPrefs.GetString("AppVersion", "alpha");
	}
	
	public static void Save<T>(string name, T instance)
	{
		SaveJson(name, instance);
		PlayerPrefs.Save();
	}

	public static T Load<T>(string name, T defaultObj)
	{
		return LoadJson<T>(name, defaultObj);
	}

    public static void SaveJson<T>(string name, T instance)
    {
        // A null instance deletes the key, so a later load gets its default rather than stale
        // data.
        if (instance == null)
        {
            PlayerPrefs.DeleteKey(name);
            return;
        }
		
        var json = JsonUtility.ToJson(instance, false);
        PlayerPrefs.SetString(name, json);
        PlayerPrefs.Save();
    }

    public static void SaveBinary<T>(string name, T instance)
    {
        if (instance == null)
        {
            PlayerPrefs.DeleteKey(name);
            return;
        }

        string saveString = JsonUtility.ToJson(instance, false);
        // Writes the same JSON as SaveJson but without calling PlayerPrefs.Save, so the change is
        // not flushed to disk here.
        PlayerPrefs.SetString(name, saveString);
    }

    public static T LoadBinary<T>(string name)
    {
        if (!PlayerPrefs.HasKey(name))
        {
            // With no key this yields default(T), null for reference types, instead of a
            // caller-supplied fallback.
            return default(T);
        }

        return JsonUtility.FromJson<T>(PlayerPrefs.GetString(name));
    }

    public static T LoadJson<T>(string name, T defaultObj)
    {
        if (!PlayerPrefs.HasKey(name))
        {
            return defaultObj;
        }

        return JsonUtility.FromJson<T>(PlayerPrefs.GetString(name));
    }
}
