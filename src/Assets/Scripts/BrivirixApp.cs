/*
 * Decides whether ads are shown by checking, on Android, whether a specific package is installed
 * and caching the result under the PlayerPrefs key "HideAds"; showAds runs that check before
 * reading the flag, and removeAdsLink opens that package's store page.
 */
using UnityEngine;

public class BrivirixApp  {

    public static BrivirixApp instance = new BrivirixApp();
	
    private BrivirixApp()
    {        
    }	

    private bool isBundle;


    public bool showAds()
    {
        checkBundle();
        var v = PlayerPrefs.GetInt("HideAds", -1);
        // The -1 default for a missing key and the 0 stored after a failed lookup both mean ads
        // are shown.
        return !(v == 1);
    }

    private void checkBundle()
    {
        var v = PlayerPrefs.GetInt("HideAds", -1);
        // Once the flag is 1, the Android lookup is skipped on every later call.
        if (v != 1)
        {
            try
            {
                AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject>("currentActivity");
                AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");

                AndroidJavaObject packageInfo = packageManager.Call<AndroidJavaObject>("getPackageInfo", "com.brivirix.games.bundle", 1);

                if (packageInfo != null)
                {
                    PlayerPrefs.SetInt("HideAds", 1);

                }
            }
            catch (AndroidJavaException)
            {
                PlayerPrefs.SetInt("HideAds", 0);
            }
        }

    }

    public void removeAdsLink()
    {
        Application.OpenURL("market://details?id=com.brivirix.games.bundle");
    }

}
