/*
 * Tests the main menu and the ads: subtitle, known-word count, the remove-ads button, and the
 * admob calls, which show up as lines in the captured standard output. Installing the bundle
 * package turns both the button and every ad call off for a new player.
 */
using UnityEngine;
using Xunit;

public class MenuTests : PlayerTest
{
    [Fact]
    public void MainMenuShowsLanguagesKnownWordsAdsButtonAndBanner()
    {
        Assert.Equal("English - Romanian", Shown("TextSubtitle"));
        Assert.Equal("0 known words", Shown("TextStats"));
        Assert.Equal("[ActionRemoveAds]", Shown("AdsButton"));
        Assert.Contains("admob showNativeBannerRelative", output.ToString());
    }

    [Fact]
    public void RemoveAdsOpensTheBundleAndOnceItIsInstalledNoAdIsAsked()
    {
        Do("ActionRemoveAds");
        // While the bundle is not installed, opening the store leaves the button in place.
        Assert.Contains("OpenURL market://details?id=com.brivirix.games.bundle", output.ToString());
        Assert.Equal("[ActionRemoveAds]", Shown("AdsButton"));

        // The package is added and a new player started, so the check covers a full round with no
        // admob line at any point.
        AndroidJavaObject.installedPackages.Add("com.brivirix.games.bundle");
        output.GetStringBuilder().Clear();
        player = new Player(prefsFolder);
        Do("ActionGameTimeTrial", "ActionSelected 1", "ActionGamePaused", "ActionGameExit");
        Assert.Null(Shown("AdsButton"));
        Assert.DoesNotContain("admob", output.ToString());
    }

    [Fact]
    public void AdsAreInitialisedAtStartAndTheInterstitialIsShownWhenReadyElseLoaded()
    {
        // Ads are set up in this fixed order at start: init, keywords, then a first interstitial
        // load.
        Assert.StartsWith("admob initAdmob ca-app-pub-0000000000000000/0000000001 ca-app-pub-0000000000000000/0000000000\n"
            + "admob setKeywords game, crash, casual game, language, learning, puzzle, arcade, quiz, app\nadmob loadInterstitial\n", output.ToString());
        output.GetStringBuilder().Clear();
        // The first call finds an ad ready and shows it; the second finds none ready and loads one
        // instead.
        AppManager.ShowInterstitialAds();
        AppManager.ShowInterstitialAds();
        Assert.Equal("admob isInterstitialReady True\nadmob showInterstitial\nadmob isInterstitialReady False\nadmob loadInterstitial\n", output.ToString());
    }

    [Fact]
    public void EscapeOnTheMenuAndExitGameQuit()
    {
        Do("Escape");
        Assert.True(Application.quitting);
        player = new Player(prefsFolder);
        Do("ExitGame");
        Assert.True(Application.quitting);
    }
}
