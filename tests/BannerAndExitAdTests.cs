/*
 * Tests the banner and exit-ad wrappers. They check log lines for loads, shows and placement,
 * measured sizes, retry spacing, and the Escape key leading to Application.Quit.
 */
using UnityEngine;
using Xunit;

public class BannerAdTests : UnityHost
{
    [Fact]
    public void AnInactiveBannerNeitherLoadsShowsNorMeasures() {
        // isActiveBannerAD is off by default, so not even a load line for the banner may appear.
        Start();

        BaiduAds.bannerAd.Show();
        BaiduAds.bannerAd.SetPosition(0, 10);

        Assert.Equal(0, Count("DAP BannerAd"));
        Assert.Equal(0, BaiduAds.bannerAd.width);
        Assert.Equal(0, BaiduAds.bannerAd.height);
    }

    [Fact]
    public void AnActiveBannerShowsHidesMovesAndMeasures() {
        Start(a => a.isActiveBannerAD = true);

        BaiduAds.bannerAd.Show();
        Assert.Equal(1, Count("DAP BannerAd 155458: shown"));
        BaiduAds.bannerAd.Hide();
        Assert.Contains("DAP BannerAd 155458: hidden", Log());
        BaiduAds.bannerAd.SetPosition(0, 10);
        // SetPosition shows the banner again before moving it, at the default Bottom position.
        Assert.Equal(2, Count("DAP BannerAd 155458: shown"));
        Assert.EndsWith("DAP BannerAd 155458: offset 0,10 from the Bottom\n", Log());
        Assert.Equal(320, BaiduAds.bannerAd.width);
        Assert.Equal(50, BaiduAds.bannerAd.height);
    }

    [Fact]
    public void AnErrorReloadsThreeSecondsLater() {
        Start(a => { a.isActiveBannerAD = true; a.baiduBannerAdPID = 0; });

        // 2.75 s is 22 frames and 3 s is 24 frames. Sums of 0.125 are exact in float, so the 3 s
        // boundary is hit exactly.
        Frames(2.75f);
        Assert.Equal(1, Count("DAP BannerAd 0: load"));
        Frames(0.25f);
        Assert.Equal(2, Count("DAP BannerAd 0: load"));
    }
}

public class ExitAdTests : UnityHost
{
    [Fact]
    public void EscapeShowsTheExitAdWhoseExitChoiceQuits() {
        Start();
        Frames(1f);
        Assert.False(Application.quitRequested);

        // The exit dialog picks exit at once, which must end in Application.Quit.
        Frames(0.125f, KeyCode.Escape);

        Assert.Equal(1, Count("DAP ExitAd 155458: shown"));
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void FillAnswersWhetherAnAdIsLoaded() {
        Start();
        BaiduAds.exitAd.Fill();
        // Awake's load reply logs the received message once, and this Fill logs it a second time.
        Assert.Equal(2, Count("退出广告 已经加载"));

        Frames(0.125f, KeyCode.Escape);
        // The Escape show used up the loaded ad, so Fill reports error 1001.
        BaiduAds.exitAd.Fill();
        Assert.EndsWith(BaiduAdError.GetErrorCode(1001) + "\n", Log());
    }

    [Fact]
    public void APlacementThatNeverFillsIsRetriedTenSecondsApartFiveTimes() {
        const string Load = "DAP ExitAd 0: load";
        Start(a => a.baiduExitAdPID = 0);

        // The first load is at Awake. The second comes after 10 s, between frame 79 and frame 81.
        // Six loads in all means five retries, and then none.
        Frames(9.875f);
        Assert.Equal(1, Count(Load));
        Frames(0.25f);
        Assert.Equal(2, Count(Load));
        Frames(100f);
        Assert.Equal(6, Count(Load));
    }
}
