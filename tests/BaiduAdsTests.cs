/*
 * Tests the BaiduAds component as a whole: what Awake creates and loads, Update reaching every
 * wrapper, Trace output, the error texts, the notification callback and the rating dialog's
 * timing. UnityHost builds the component, steps 0.125 s frames and reads the console.
 */
using UnityEngine;
using Xunit;

public class BaiduAdsTests : UnityHost
{
    [Fact]
    public void AwakeCreatesEveryWrapperAndLoadsItsAd() {
        Start(a => a.isActiveBannerAD = true);

        // Each wrapper is expected to load with its default placement ID, and a positive ID fills.
        foreach (var ad in new[] { "InterstitialAd 160665", "VideoAd 155458", "RewardedAd 155458", "ExitAd 155458", "BannerAd 155458", "NotificationAd 155458" })
            Assert.Contains("DAP " + ad + ": load, filled", Log());
        Assert.Contains("DAP NotificationAd 155458: posted", Log());
        Assert.True(BaiduAds.videoAd.IsReady);
        // 50 is the banner's height once it has filled; before that it is 0.
        Assert.Equal(50, BaiduAds.bannerAd.height);
        Assert.NotNull(BaiduAds.rateUs);
    }

    [Fact]
    public void UpdateTicksTheRetryTimerOfEveryWrapper() {
        Start(a => {
            a.isActiveBannerAD = true;
            // A placement ID of 0 never fills. The rewarded ad takes baiduVideoAdPID too, so all
            // five wrappers keep failing and each must be retried.
            a.interstitialADPID = a.baiduVideoAdPID = a.baiduExitAdPID = a.baiduBannerAdPID = 0;
        });

        Frames(10.5f);

        foreach (var ad in new[] { "InterstitialAd", "VideoAd", "RewardedAd", "ExitAd", "BannerAd" })
            Assert.True(Count("DAP " + ad + " 0: load") > 1, ad);
    }

    [Fact]
    public void TraceJoinsItsArgumentsWithCommasOnlyWhileShowLogIsOn() {
        Start();
        BaiduAds.Trace("插屏", 3, true);
        ShowLog(false);
        BaiduAds.Trace("视频");

        // bool prints as True. Once showLog is off, the second Trace adds nothing, so the first
        // line stays last.
        Assert.EndsWith("插屏,3,True\n", Log());
    }

    [Fact]
    public void GetErrorCodeGivesEachListedCodeItsTextAndAnyOtherTheFallback() {
        int[] codes = { 1000, 1001, 1002, 1003, 2000, 2001, 3000, 3001 };
        string[] texts = { "客户端网络错误", "没有获取到广告数据", "请求接口过于频繁", "展示超出限制", "服务器错误", "服务器网络错误", "获取广告数据等待时间超时", "未知错误" };
        for (int i = 0; i < codes.Length; ++i)
            Assert.Equal(texts[i], BaiduAdError.GetErrorCode(codes[i]));
        // 1004 is not in the list, so the fallback text gets the code appended.
        Assert.Equal("超出错误列表 1004", BaiduAdError.GetErrorCode(1004));
    }

    [Fact]
    public void TheDevicesNotificationCallbackReachesSuccessAndClicked() {
        Start();
        bool? success = null, clicked = null;
        BaiduAds.notiﬁcationAd.success = s => success = s;

        // This first call has no clicked handler yet. The second call sets success to false and
        // clicked to true.
        DAP.NotificationAd.Callback(true, false);
        BaiduAds.notiﬁcationAd.clicked = c => clicked = c;
        DAP.NotificationAd.Callback(false, true);

        Assert.False(success);
        Assert.True(clicked);
    }

    [Fact]
    public void RateUsShowsTheDialogOnlyAfterTheConfiguredHours() {
        // One hour is 3600 s, so 3599 s is too early and 3600 s is enough.
        Start(a => a.baiduRateUsTime = 1);

        Time.realtimeSinceStartup = 3599f;
        BaiduAds.rateUs.Show();
        Assert.Equal(0, Count("rating dialog shown"));

        Time.realtimeSinceStartup = 3600f;
        BaiduAds.rateUs.Show();
        Assert.Equal(1, Count("rating dialog shown"));
    }
}
