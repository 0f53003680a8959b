// Stand-in for the admob Unity plug-in: no ad is served. Each call prints one line to standard output,
// so that a run shows which ads were asked for; an interstitial is ready once loaded, until it is shown.
using System;

namespace admob
{
    public class AdSize
    {
        public static AdSize Banner = new AdSize();
    }

    public class AdPosition
    {
        public const int BOTTOM_CENTER = 1;
    }

    public class Admob
    {
        private static Admob instance;
        private bool interstitialLoaded;

        public static Admob Instance()
        {
            if (instance == null)
            {
                instance = new Admob();
            }
            return instance;
        }

        public void initAdmob(string bannerId, string interstitialId)
        {
            Console.WriteLine("admob initAdmob " + bannerId + " " + interstitialId);
        }

        public void setKeywords(string[] keywords)
        {
            Console.WriteLine("admob setKeywords " + string.Join(", ", keywords));
        }

        public void loadInterstitial()
        {
            Console.WriteLine("admob loadInterstitial");
            interstitialLoaded = true;
        }

        public bool isInterstitialReady()
        {
            Console.WriteLine("admob isInterstitialReady " + interstitialLoaded);
            return interstitialLoaded;
        }

        public void showInterstitial()
        {
            Console.WriteLine("admob showInterstitial");
            interstitialLoaded = false;
        }

        public void showNativeBannerRelative(AdSize size, int position, int marginY, string adUnitId, string instanceName)
        {
            Console.WriteLine("admob showNativeBannerRelative " + adUnitId + " " + instanceName);
        }
    }
}
