/*
 * Tests the video and rewarded-ad wrappers through the default ads, which play to the end without
 * a click. They cover readiness, what the callbacks report, and reloads after a view or a failure.
 */
using Xunit;

public class VideoAdTests : UnityHost
{
    [Fact]
    public void ShowPlaysAReadyVideoAndReportsTheView() {
        Start();
        bool? success = null, clicked = null;
        Assert.True(BaiduAds.videoAd.IsReady);

        // The video is watched to the end and not clicked, and then it is no longer loaded.
        BaiduAds.videoAd.Show(s => success = s, () => Assert.Fail("notFill"), c => clicked = c);

        Assert.True(success);
        Assert.False(clicked);
        Assert.False(BaiduAds.videoAd.IsReady);
    }

    [Fact]
    public void ShowWithNothingLoadedCallsNotFillAndLoads() {
        Start(a => a.baiduVideoAdPID = 0);
        int notFilled = 0;

        // notFill runs once, and Show loads again: one load from Awake plus this one.
        BaiduAds.videoAd.Show(s => Assert.Fail("success"), () => ++notFilled);

        Assert.Equal(1, notFilled);
        Assert.Equal(2, Count("DAP VideoAd 0: load"));
    }

    [Fact]
    public void IsNotReadyWhileAnInterstitialIsOnScreen() {
        Start();
        // Setting the flag directly is enough to make the video not ready.
        BaiduAds.interstitialAd.isShow = true;
        Assert.False(BaiduAds.videoAd.IsReady);
    }

    [Fact]
    public void ReloadsAfterAFullViewAndAfterErrorsWithinTheBudget() {
        Start();
        Frames(1f);
        BaiduAds.videoAd.Show(s => { }, () => { });
        Frames(3f);
        Assert.True(BaiduAds.videoAd.IsReady);

        // The log is not cleared, but ID 0 lines are counted apart from the first run's. Awake's
        // load plus five retries makes six.
        Start(a => a.baiduVideoAdPID = 0);
        Frames(60f);
        Assert.Equal(6, Count("DAP VideoAd 0: load"));
    }
}

public class RewardedAdTests : UnityHost
{
    const string Shown = "DAP RewardedAd 155458: shown";

    [Fact]
    public void ShowReportsTheGrantedReward() {
        Start();
        bool? complete = null;
        // The reward reply comes before the dismissal, so callback gets true.
        BaiduAds.rewardedAd.callback = c => complete = c;

        BaiduAds.rewardedAd.Show();

        Assert.True(complete);
        Assert.Equal(1, Count(Shown));
    }

    [Fact]
    public void ShowWithinTheWaitTimeOfTheLastReportsNoReward() {
        Start(a => a.videoADWaitTimes = 10f);
        Frames(1f);
        bool? complete = null;
        BaiduAds.rewardedAd.callback = c => complete = c;
        BaiduAds.rewardedAd.Show();

        Frames(3f);
        // Only 3 s have passed against a 10 s wait. Whether or not the ad has reloaded, this Show
        // reports false and shows nothing.
        BaiduAds.rewardedAd.Show();

        Assert.False(complete);
        Assert.Equal(1, Count(Shown));
    }

    [Fact]
    public void ShowWithNothingLoadedReportsNoRewardAndLoads() {
        Start();
        bool? complete = null;
        BaiduAds.rewardedAd.callback = c => complete = c;
        BaiduAds.rewardedAd.Show();

        // The first Show used up the loaded ad, so this one loads directly and reports false.
        BaiduAds.rewardedAd.Show();

        Assert.False(complete);
        Assert.Equal(2, Count("DAP RewardedAd 155458: load"));
    }
}
