/*
 * Drives the ad component through the engine stubs and checks what Debug.Log writes to the
 * console. The static constructor builds the first copy and runs 100 seconds once, keeping that
 * output in firstRun for the tests that inspect start-up and timing. Later tests call methods on
 * the same shared instance and capture only their own output. Capture redirects Console.Out, and
 * Messages strips the time prefix so assertions compare bare messages.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// objCreated and the clock last the whole run, so the first copy runs 100 s once, here.
public class GoogleMobileAdsImplementTests
{
    const string Interstitial = "Interstitial ca-app-pub-XXXXXXXXXXXXXXXX/INTERSTITIAL_AD_UNIT_ID shown";
    const string Banner = "Banner ca-app-pub-XXXXXXXXXXXXXXXX/BANNER_AD_UNIT_ID";
    static GoogleMobileAdsImplement ads;
    static readonly string[] firstRun;

    static GoogleMobileAdsImplementTests() => firstRun = Capture(() =>
    {
        ads = new GameObject().AddComponent<GoogleMobileAdsImplement>();
        Time.Advance(100);
    });

    static string[] Capture(Action action)
    {
        var console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { action(); } finally { Console.SetOut(console); }
        // RemoveEmptyEntries drops the empty piece after the final newline, so two logged lines
        // give two entries, not three.
        return log.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
    }

    /// <summary>
    /// For "[45.0s] Interstitial ..." the index of "] " is 6, so the substring starts at 8 and
    /// keeps only "Interstitial ...".
    /// </summary>
    static string[] Messages(Action action) => Capture(action).Select(l => l.Substring(l.IndexOf("] ") + 2)).ToArray();

    [Fact]
    public void StartLoadsAndShowsTheBanner()
    {
        int loaded = Array.IndexOf(firstRun, "[0.0s] Admob- HandleAdLoaded event received.");
        // The banner-shown line's index is the upper bound, so the loaded message must exist and
        // come no later than the banner show; a missing banner line gives -1 and fails the range.
        Assert.InRange(loaded, 0, Array.FindIndex(firstRun, l => l.StartsWith($"[0.0s] {Banner} shown at the Bottom")));
        Assert.Contains(firstRun, l => l.EndsWith("BANNER_AD_UNIT_ID destroyed"));
    }

    [Fact]
    public void InterstitialsShowAt4SecondsThenEvery45()
    {
        // The first space-separated token is the time stamp, such as "[4.0s]".
        var times = firstRun.Where(l => l.Contains(Interstitial)).Select(l => l.Split(' ')[0]);
        Assert.Equal(new[] { "[4.0s]", "[45.0s]", "[90.0s]" }, times);
    }

    [Fact]
    public void LaterCopyDestroysItselfUnstartedAndInstanceIsTheFirst()
    {
        GoogleMobileAdsImplement copy = null;
        var log = Messages(() =>
        {
            copy = new GameObject().AddComponent<GoogleMobileAdsImplement>();
            // Advancing by zero runs the pending Start calls without moving the shared clock, so
            // the copy gets its chance to start.
            Time.Advance(0);
        });
        // A GameObject tests false once destroyed, so this checks that the copy removed its own
        // object.
        Assert.False(copy.gameObject);
        Assert.Empty(log);
        Assert.Same(ads, GoogleMobileAdsImplement.Instance);
    }

    [Fact]
    public void ShowInterstitialShowsTheLoadedAdThenReloadsItAndLoadsAFreshOne()
    {
        var log = Messages(ads.ShowInterstitial);
        Assert.StartsWith(Interstitial, log[0]);
        Assert.Contains(log, l => l.EndsWith("INTERSTITIAL_AD_UNIT_ID destroyed"));
        // AdClosed loads the shown ad again, then the fresh one loads.
        Assert.Equal(2, log.SkipWhile(l => !l.Contains("InterstitialClosed")).Count(l => l.Contains("InterstitialLoaded")));
    }

    [Fact]
    public void RequestsCarryTheTargetingAndTheComponentsBackgroundColour()
    {
        ads.adBackgroundColor = "000000";
        ads.ShowInterstitial(); // shows the ad requested before, and requests the next
        var shown = Messages(ads.ShowInterstitial)[0];
        // Sets the colour back before asserting, so a failed assertion can't leave 000000 on the
        // shared instance for other tests.
        ads.adBackgroundColor = "9B30FF";
        Assert.EndsWith("(keywords: game; extras: [color_bg, 000000]; test devices: SIMULATOR, 0123456789ABCDEF0123456789ABCDEF)", shown);
    }

    [Fact]
    public void HideBannerHidesTheBannerAndSkipsAMissingOne()
    {
        Assert.Equal(new[] { "Admob- Hide Banner Ad", Banner + " hidden" }, Messages(ads.HideBanner));
        // A component made with new never goes through AddComponent, so Awake and Start never run
        // and it has no banner to hide.
        Assert.Equal(new[] { "Admob- Hide Banner Ad" }, Messages(new GoogleMobileAdsImplement().HideBanner));
    }

    [Fact]
    public void ShowUnityAdsShowsOneUnityAdsVideo() => Assert.Equal(new[] { "Unity Ads video shown" }, Messages(ads.ShowUnityAds));
}
