/*
 * A MonoBehaviour that holds inspector-set placement IDs and timing settings, builds one wrapper
 * per ad kind in Awake, and exposes each wrapper through a static property that reads a static
 * instance. Awake must run before any static property or Trace is used, because all of them
 * dereference instance. The object is kept across scene loads, and its Update forwards the frame
 * tick to the wrappers that run retry timers. The video and rewarded wrappers receive the same
 * video placement ID and the same video timing fields.
 */
using UnityEngine;
using Sirenix.OdinInspector;

/// <summary>
/// 百度广告测试
/// </summary>
public class BaiduAds : MonoBehaviour
{
    [BoxGroup("配置"),SerializeField, LabelText("显示提示")]
    bool showTip = false;

    [SerializeField,LabelText("显示Log"),BoxGroup("配置")]
    bool showLog = false;

    /// <summary>
    /// Passed unchanged to the rate-us wrapper in Awake as its first-show time.
    /// </summary>
    [BoxGroup("数据"),LabelText("首次评分窗口出现时间"), InfoBox("评分窗口出现的等待时间间隔，单位为小时，" +
        "为1时，则表示是在开机1小时候可以拉起评分窗口", VisibleIf = "showTip")]
    public int baiduRateUsTime;

    /// <summary>
    /// The notification, exit, banner and video IDs share one default value, so any placement left
    /// untouched in the inspector loads under that ID.
    /// </summary>
    [LabelText("ID 通知栏广告"),BoxGroup("数据")]
    public int notificationADPID = 155458;
    [LabelText("ID 退出广告"),BoxGroup("数据")]
    public int baiduExitAdPID = 155458;

    #region 横幅广告
    [LabelText("是否激活banner广告"),BoxGroup("横幅广告")]
    public bool isActiveBannerAD;
    [LabelText("ID banner广告"),BoxGroup("横幅广告"), ShowIf("isActiveBannerAD", true)]
    public int baiduBannerAdPID = 155458;
    [LabelText("banner广告显示位置"),BoxGroup("横幅广告"), ShowIf("isActiveBannerAD", true)]
    public DAP.AdPosition bannnerAdPosition =  DAP.AdPosition.Bottom;
    #endregion

    #region 插屏视频
    /// <summary>
    /// These preload fields and the wait time below configure both the video wrapper and the
    /// rewarded wrapper.
    /// </summary>
    [LabelText("是否使用预加载"),BoxGroup("视频广告"),InfoBox("选取上预加载之后，视频广告会根据当前的获取状态进行尝试预加载广告",VisibleIf = "showTip")]
    public bool videoADUsePreload = true;
    [ShowIf("videoADUsePreload",true),LabelText("预加载时间"),BoxGroup("视频广告")]
    public float videoADPreloadTime = 3f;
    [ShowIf("videoADUsePreload",true),LabelText("预加载限制次数"),BoxGroup("视频广告")]
    public int videoADPreloadLimitTimes = 5;
    /// <summary>
    /// After a successful view, BaiduVideoAd.isShow stays true for this many seconds, and
    /// BaiduInterstitialAd.Show refuses while it is true; with 2, an interstitial cannot appear for
    /// 2 seconds after a finished video.
    /// </summary>
    [LabelText("播放后插屏等待播放时间"),BoxGroup("视频广告"), InfoBox("视频广告播放后等待的时间，在这个时间段内，不允许再次弹出插屏广告",VisibleIf = "showTip")]
    public float videoADWaitTimes = 2f;
    [LabelText("ID 视频广告"), BoxGroup("视频广告")]
    public int baiduVideoAdPID = 155458;

    [LabelText("是否使用预加载"),BoxGroup("插屏广告"), InfoBox("选取上预加载之后，插屏广告会根据当前的获取状态进行尝试预加载广告", VisibleIf = "showTip")]
    public bool interstitialADUsePreload = true;
    [ShowIf("interstitialADUsePreload", true), LabelText("预加载时间"),BoxGroup("插屏广告")]
    public float interstitialADPreloadTime = 3f;
    [LabelText("预加载限制次数"),BoxGroup("插屏广告"), ShowIf("interstitialADUsePreload", true)]
    public int interstitialADPreloadLimitTimes = 5;
    /// <summary>
    /// Compared against Time.realtimeSinceStartup differences in BaiduInterstitialAd.Show, so the
    /// gap is real time rather than scaled game time.
    /// </summary>
    [LabelText("广告展示延迟时间"),BoxGroup("插屏广告"), InfoBox("两个插屏广告之间的最小延迟时间，小于这个时间，则不可展示插屏",VisibleIf = "showTip")]
    public float interstitialADShowTime = 5f;
    [LabelText("ID 插屏广告"),BoxGroup("插屏广告")]
    public int interstitialADPID = 160665;

    #endregion

    /// <summary>
    /// Each backing field is assigned once in Awake and read only through its static property.
    /// </summary>
    BaiduInterstitialAd m_InterstitialAd;
    public static BaiduInterstitialAd interstitialAd
    {
        get { return instance.m_InterstitialAd;}
    }

    BaiduNotificationAd m_NotificationAd;
    public static BaiduNotificationAd notiﬁcationAd
    {
        get { return instance.m_NotificationAd;}
    }

    BaiduVideoAd m_VideoAd;
    public static BaiduVideoAd videoAd
    {
        get { return instance.m_VideoAd;}
    }

    BaiduRewardedAd m_RewardedAd;
    public static BaiduRewardedAd rewardedAd
    {
        get { return instance.m_RewardedAd;}
    }

    BaiduExitAd m_ExitAd;
    public static BaiduExitAd exitAd
    {
        get { return instance.m_ExitAd;}
    }

    BaiduBannerAd m_BannerAd;
    public static BaiduBannerAd bannerAd
    {
        get { return instance.m_BannerAd; }
    }

    BaiduRateUs m_RateUs;
    public static BaiduRateUs rateUs
    {
        get { return instance.m_RateUs;}
    }

    /// <summary>
    /// Null until Awake runs; any static property or Trace called earlier throws a
    /// NullReferenceException.
    /// </summary>
    static BaiduAds instance;

    void Awake() {
        // Assigned before the wrappers are built, because the callbacks they register log through
        // Trace, which reads instance.
        instance = this;

        m_InterstitialAd = new BaiduInterstitialAd();
        m_InterstitialAd.InitData(interstitialADPID,interstitialADUsePreload,interstitialADPreloadTime,interstitialADPreloadLimitTimes,interstitialADShowTime);

        m_NotificationAd = new BaiduNotificationAd();
        m_NotificationAd.InitData(notificationADPID);

        m_VideoAd = new BaiduVideoAd();
        m_VideoAd.InitData(baiduVideoAdPID,videoADUsePreload,videoADPreloadTime,videoADPreloadLimitTimes,videoADWaitTimes);

        m_RewardedAd = new BaiduRewardedAd();
        // Uses the video placement ID and video settings; there is no separate rewarded ID field.
        m_RewardedAd.InitData(baiduVideoAdPID,videoADUsePreload,videoADPreloadTime,videoADPreloadLimitTimes,videoADWaitTimes);

        m_ExitAd = new BaiduExitAd();
        m_ExitAd.InitData(baiduExitAdPID);

        m_BannerAd = new BaiduBannerAd();
        m_BannerAd.InitData(isActiveBannerAD, baiduBannerAdPID, bannnerAdPosition);

        m_RateUs = new BaiduRateUs();
        m_RateUs.InitData(baiduRateUsTime);

        // Keeps this component, and so the wrappers and their per-frame ticks, alive across scene
        // changes.
        DontDestroyOnLoad(this);
    }

    /// <summary>
    /// Only these five need a per-frame tick, for their retry timers and the Escape check.
    /// Notification and rate-us have no Update.
    /// </summary>
    void Update() {
        if(m_InterstitialAd != null){
            m_InterstitialAd.Update();
        }

        if(m_VideoAd != null){
            m_VideoAd.Update();
        }

        if(m_RewardedAd != null){
            m_RewardedAd.Update();
        }

        if(m_ExitAd != null){
            m_ExitAd.Update();
        }

        if(m_BannerAd != null){
            m_BannerAd.Update();
        }
    }

    /// <summary>
    /// Joins the ToString of every argument with commas, so Trace("a", true, 3) logs "a,True,3".
    /// Every argument must be non-null, because ToString is called on each one.
    /// </summary>
    public static void Trace(params object[] objs){
        // Returns before any string is built when logging is off. It reads instance, so it also
        // depends on Awake having run.
        if (!instance.showLog)
            return;

        string message = "";
        for (int i = 0; i < objs.Length; ++i) {
            message += objs[i].ToString() + (i < objs.Length - 1 ? "," : "");
        }
        Debug.Log(message);
    }
}
