/*
 * Tests the interstitial wrapper: the no-ads flag, the minimum time between shows, the window
 * after a video that blocks it, and the reload budget with the direct reload that Show and Prepare
 * add.
 */
using Xunit;

public class InterstitialAdTests : UnityHost
{
    const string Shown = "DAP InterstitialAd 160665: shown";

    [Fact]
    public void ShowShowsALoadedAdUnlessNoAds() {
        Start();
        Frames(1f);

        // With true, nothing is shown even though an ad is loaded.
        BaiduAds.interstitialAd.Show(true);
        Assert.Equal(0, Count(Shown));
        BaiduAds.interstitialAd.Show(false);
        Assert.Equal(1, Count(Shown));
    }

    [Fact]
    public void ShowIsRefusedWithinShowTimeOfTheLastOne() {
        Start();
        Frames(1f);
        BaiduAds.interstitialAd.Show(false);

        // Dismissed at once, it is loaded again 3 s later, and may show 5 s after the last.
        Frames(3.5f);
        // The first show came at 1 s. This one at 4.5 s is refused, and the one at 6 s, exactly 5
        // s later, is allowed.
        BaiduAds.interstitialAd.Show(false);
        Assert.Equal(1, Count(Shown));
        Frames(1.5f);
        BaiduAds.interstitialAd.Show(false);
        Assert.Equal(2, Count(Shown));
    }

    [Fact]
    public void ShowIsRefusedWhileTheVideosGraceWindowHolds() {
        Start();
        Frames(1f);
        BaiduAds.videoAd.Show(s => { }, () => { });

        // Straight after the video it is refused, but 2 s later it may show.
        BaiduAds.interstitialAd.Show(false);
        Assert.Equal(0, Count(Shown));
        Frames(2f);
        BaiduAds.interstitialAd.Show(false);
        Assert.Equal(1, Count(Shown));
    }

    [Fact]
    public void APlacementThatNeverFillsReloadsWithinTheBudget() {
        const string Load = "DAP InterstitialAd 0: load";
        Start(a => a.interstitialADPID = 0);

        Frames(2.5f);
        Assert.Equal(1, Count(Load));
        Frames(1f);
        Assert.Equal(2, Count(Load));
        Frames(60f);
        Assert.Equal(6, Count(Load));

        // With nothing loaded, Show starts one load of its own. After Prepare(true), six more
        // loads follow within 60 s.
        BaiduAds.interstitialAd.Show(false);
        Assert.Equal(7, Count(Load));
        BaiduAds.interstitialAd.Prepare(true);
        Frames(60f);
        Assert.Equal(13, Count(Load));
    }
}
