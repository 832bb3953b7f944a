/*
 * Wraps a DAP.InterstitialAd with a bounded, delayed reload scheme and a minimum gap between
 * shows. InitData stores the settings, hooks the callbacks and loads at once. A received ad
 * refills the retry budget, while a dismissal or an error calls OnPreloadRetry, which arms a timer
 * when preloading is on and budget remains. Update adds deltaTime each frame; after preloadTime
 * seconds it spends one unit of budget and reloads. Show refuses while a video or another
 * interstitial is showing, enforces showTime between shows, and loads at once when nothing is
 * ready.
 */
using UnityEngine;

public class BaiduInterstitialAd {
    int preLoadLimitTime;
    int currentPreLoadLimitTime;
    float preloadTime;
    bool usePreload;
    bool startPreload;
    float currentPreloadTime;

    DAP.InterstitialAd interstitialAd;

    float showTime;
    /// <summary>
    /// -1 means never shown, so the first Show passes the gap check.
    /// </summary>
    float lastShowTime = -1;

    public bool isShow = false;

    /// <summary>
    /// 加载广告
    /// </summary>
    /// <param name="reset">是否要刷新展示加载次数</param>
    public void Prepare(bool reset = false) {
        // Returns when an ad is already filled, so a ready ad is never replaced by a new request.
        if (interstitialAd == null || interstitialAd.IsReadyToShow())
            return;

        if (usePreload) {
            currentPreloadTime = 0f;
            if (reset)
                currentPreLoadLimitTime = preLoadLimitTime;
            // Disarms any pending timed retry, so it does not issue a second load on top of this
            // one.
            startPreload = false;
        }

        interstitialAd.LoadAd();
    }

    /// <summary>
    /// 展示广告
    /// </summary>
    public void Show(bool isNoAds) {
        if (interstitialAd == null)
            return;

        if (isNoAds)
            return;

        if (interstitialAd.IsReadyToShow()) {
            // videoAd.isShow includes the wait window after a finished video, so an interstitial
            // is also blocked for videoWaitTime seconds after a video ends.
            if (BaiduAds.videoAd.isShow || isShow) {
                BaiduAds.Trace("视频广告展示中", BaiduAds.videoAd.isShow, "已经有插屏展示中", isShow);
                return;
            }

            // With showTime 5 and a last show at 100s, a call at 103s is refused (gap 3), while
            // one at 105.2s shows. The timestamp is taken before ShowAd, so it counts even if the
            // ad never presents.
            if (lastShowTime <= 0f || Time.realtimeSinceStartup - lastShowTime >= showTime) {
                lastShowTime = Time.realtimeSinceStartup;
                interstitialAd.ShowAd();
            }
            else {
                BaiduAds.Trace("两次插屏展示时间太短", Time.realtimeSinceStartup - lastShowTime);
            }
        }
        else {
            // This direct load does not spend retry budget, unlike a load issued by Update.
            startPreload = false;
            currentPreloadTime = 0f;
            interstitialAd.LoadAd();
            BaiduAds.Trace("展示广告 没有填充，加载");
        }
    }

    /// <summary>
    /// 销毁插屏广告
    /// </summary>
    public void Dispose() {
        // Zeroing the budget stops OnPreloadRetry and Update from scheduling loads, until a
        // receive callback or Prepare(true) refills it.
        currentPreloadTime = 0f;
        currentPreLoadLimitTime = 0;
        if (interstitialAd == null)
            return;

        interstitialAd.Dispose();
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    /// <param name="PID">要设置的广告ID,当前ID在控制台获取,第一次获取ID可能需要每次加载尝试多次</param>
    /// <param name="preLoadLimitTime">预加载限制次数,一旦超过这个次数，则不再尝试加载，设置过少会提高1001的出现概率</param>
    /// <param name="preloadTime">预加载时间,简单而言就是该广告允许两次加载之间的间隔时间，够小，则不满足预加载时间条件</param>
    /// <param name="usePreload">是否允许预加载,false则每次加载，不过限制加载时间，过高将导致服务器无法返回广告数据</param>
    /// <param name="showTime">插屏广告展示之间的最小间隔时间, 小于时间间隔不弹出 3f</param>
    public void InitData(int PID,bool usePreload, float preloadTime, int preLoadLimitTime, float showTime) {
        this.preloadTime = preloadTime;
        this.usePreload = usePreload;
        this.preLoadLimitTime = preLoadLimitTime;
        this.showTime = showTime;
        lastShowTime = -1f;
        startPreload = false;

        isShow = false;

        // With preloading off, the counters stay at 0 and OnPreloadRetry returns at its first
        // check.
        if (usePreload) {
            currentPreloadTime = 0f;
            currentPreLoadLimitTime = preLoadLimitTime;
        }

        interstitialAd = new DAP.InterstitialAd(PID);
        interstitialAd.InterstitialAdReceive = delegate () {
            BaiduAds.Trace("插屏广告 收到");
            if (usePreload) {
                // A successful fill refills the budget, so later failures get the full retry count
                // again.
                currentPreLoadLimitTime = preLoadLimitTime;
            }
        };

        interstitialAd.InterstitialAdPresent = delegate () {
            BaiduAds.Trace("插屏广告 显示");
            isShow = true;
        };

        interstitialAd.InterstitialAdClicked = delegate () { BaiduAds.Trace("插屏广告 点击"); };

        //插屏广告关闭后重新加载插屏广告
        interstitialAd.InterstitialAdDismissed = delegate () {
            BaiduAds.Trace(string.Format("插屏广告 关闭，是否预加载 : {0}，预加载次数 : {1}", usePreload, currentPreLoadLimitTime));
            isShow = false;
            OnPreloadRetry();
        };

        interstitialAd.InterstitialAdError = delegate (int errorCode) {
            BaiduAds.Trace("插屏广告 错误: " + BaiduAdError.GetErrorCode(errorCode),
                string.Format("是否预加载 : {0}，预加载次数 : {1}", usePreload, currentPreLoadLimitTime));
            //插屏广告失败了，重新加载插屏广告
            OnPreloadRetry();
        };

        interstitialAd.LoadAd();
    }

    void OnPreloadRetry() {
        if (!usePreload)
            return;

        // Once the budget is spent, no automatic load happens until a receive callback or
        // Prepare(true) refills it.
        if (currentPreLoadLimitTime <= 0)
            return;

        currentPreloadTime = 0f;
        startPreload = true;
    }

    /// <summary>
    /// 更新
    /// </summary>
    public void Update() {
        if (!startPreload)
            return;

        if (interstitialAd == null)
            return;

        // While an ad is ready, an armed timer neither advances nor disarms; it resumes if the ad
        // stops being ready.
        if (interstitialAd.IsReadyToShow())
            return;

        if (!usePreload)
            return;

        if (currentPreLoadLimitTime <= 0)
            return;

        // With preloadTime 3 and a budget of 5, repeated errors produce a load about every 3
        // seconds; after five timed loads the budget is 0 and retries stop.
        currentPreloadTime += Time.deltaTime;
        if (currentPreloadTime >= preloadTime) {
            currentPreloadTime = 0f;
            --currentPreLoadLimitTime;
            startPreload = false;
            interstitialAd.LoadAd();
        }
    }
}
