/// <summary>
/// Wraps one DAP.RewardedAd. InitData creates it, hooks its callbacks and starts the first load.
/// Show plays a ready ad or reports false through callback, and Update runs a retry timer that the
/// error and dismissal callbacks arm. Each timed load spends one unit of a budget, which a fill
/// refills while preloading is on. callback gets true only when a reward reply of 1 comes before
/// the dismissal. InitData must run first; until then Show and Update return at once.
/// </summary>
public class BaiduRewardedAd {
    /// <summary>
    /// preLoadLimitTime is the budget given to InitData; currentPreLoadLimitTime is what is left of
    /// it.
    /// </summary>
    int preLoadLimitTime;
    int currentPreLoadLimitTime;
    float preloadMaxTime;

    /// <summary>
    /// Arms the retry timer. OnPreloadRetry sets it; it is cleared when the timed load fires or
    /// when Show loads directly.
    /// </summary>
    bool startPreload;
    
    bool usePreload;

    float intervalTime;

    float currentPreloadTime;

    float showTime;
    /// <summary>
    /// Time the last show started. InitData sets it to -1, so the first Show is never spaced.
    /// </summary>
    float lastShowTime;

    DAP.RewardedAd rewardedAd;

    //是否正常播放完成
    public bool isComplete;
    public bool isShow = false;

    /// <summary>
    /// 显示视频广告
    /// </summary>
    public void Show() {
        if (rewardedAd == null)
            return;

        // Cleared here so that a reward from an earlier show never reaches this Show's callback.
        isComplete = false;

        if (rewardedAd.IsReadyToShow()) {
            // While an interstitial is on screen, nothing is shown and callback is not called at
            // all.
            if(BaiduAds.interstitialAd != null && BaiduAds.interstitialAd.isShow){
                BaiduAds.Trace("插屏广告展示中，不播放视频广告", BaiduAds.interstitialAd.isShow);
                return;
            }
            // With showTime 10 and the last show at 1 s, a Show at 4 s is refused (3 < 10) and one
            // at 11 s goes ahead.
            if (lastShowTime <= 0f || UnityEngine.Time.realtimeSinceStartup - lastShowTime >= showTime) {
                lastShowTime = UnityEngine.Time.realtimeSinceStartup;
                isShow = true;
                rewardedAd.ShowAd();
            }else {
                BaiduAds.Trace("两次领取插屏时间过近", UnityEngine.Time.realtimeSinceStartup - lastShowTime);
                if (callback != null) callback(isComplete);
            }
        } else {
            // Nothing is ready, so the pending retry is dropped, a load starts at once outside the
            // budget, and callback reports false.
            startPreload = false;
            currentPreloadTime = 0f;
            rewardedAd.LoadAd();
            BaiduAds.Trace("展示广告 没有填充，加载");
            if (callback != null) callback(isComplete);
        }
    }

    /// <summary>
    /// 销毁视频广告
    /// </summary>
    public void Dispose() {
        currentPreloadTime = 0f;
        // A zero budget keeps Update from loading again even if the timer is still armed.
        currentPreLoadLimitTime = 0;
        if (rewardedAd == null)
            return;
        rewardedAd.Dispose();
    }

    /// <summary>
    /// 不可跳过视频播放完成的通知
    /// </summary>
    public System.Action<bool> callback;

    /// <param name="PID">要设置的广告ID,当前ID在控制台获取,第一次获取ID可能需要每次加载尝试多次</param>
    /// <param name="preLoadLimitTime">预加载限制次数,一旦超过这个次数，则不再尝试加载，设置过少会提高1001的出现概率</param>
    /// <param name="preloadTime">预加载时间,简单而言就是视频广告允许两次加载之间的间隔时间，够小，则不满足预加载时间条件</param>
    /// <param name="usePreload">是否允许预加载,false则每次加载，不过限制加载时间，过高将导致服务器无法返回广告数据</param>
    /// <param name="showTime">两次展示视频广告的间隔时间，小于这个时间则不弹出视频广告</param>
    public void InitData(int PID, bool usePreload, float preloadTime, int preLoadLimitTime, float showTime) {
        preloadMaxTime = preloadTime;
        lastShowTime = -1;
        this.preLoadLimitTime = preLoadLimitTime;
        startPreload = false;
        this.usePreload = usePreload;

        this.showTime = showTime;
        currentPreloadTime = 0f;
        currentPreLoadLimitTime = preLoadLimitTime;
        intervalTime = 1f;

        rewardedAd = new DAP.RewardedAd(PID);
        rewardedAd.RewardedAdLoaded = delegate () {
            BaiduAds.Trace("视频广告 加载.", rewardedAd.GetECPM(), rewardedAd.GetECPMLevel());
            if (usePreload) {
                currentPreLoadLimitTime = preLoadLimitTime;
            }
        };

        rewardedAd.RewardedAdError = delegate (string errorMessage) {
            BaiduAds.Trace("视频广告 加载.", errorMessage);
            OnPreloadRetry();
        };

        rewardedAd.RpcError = delegate(int ret) {
            // Only 1 marks the reward as granted; any other code leaves isComplete unchanged.
            if(ret != 0){
                if(ret == 1){
                    isComplete = true;
                    BaiduAds.Trace("视频广告 已经发放奖励", ret);
                }else if(ret == 2){
                    BaiduAds.Trace("视频广告 没有发放奖励", ret);
                }
            }
        };

        rewardedAd.RewardedAdClicked = delegate () { 
            BaiduAds.Trace("视频广告 被点击"); 
        };

        rewardedAd.RewardedAdDismissed = delegate () {
            BaiduAds.Trace("视频广告 消失", rewardedAd.GetECPM(), rewardedAd.GetECPMLevel());
            // A head start of 1, against 5 after an error, makes a reload after a view wait
            // longer: with preloadMaxTime 8 it comes 7 s later, against 3 s.
            OnPreloadRetry(1);

            intervalTime = 2;
            currentIntervalTime = 0;
            
            if (callback != null) callback(isComplete);
        };

        rewardedAd.RewardedAdPresent = delegate () { BaiduAds.Trace("视频广告 展示"); };
        rewardedAd.LoadAd();
    }

    void OnPreloadRetry(int time = 5) {
        if (!usePreload)
            return;

        if (currentPreLoadLimitTime <= 0)
            return;

        // The timer starts at time, so the load comes preloadMaxTime - time seconds later, or on
        // the next Update if time is not below preloadMaxTime.
        currentPreloadTime = time;
        startPreload = true;
    }

    float currentIntervalTime;

    /// <summary>
    /// 更新
    /// </summary>
    public void Update() {
        if (intervalTime > 0f) {
            currentIntervalTime += UnityEngine.Time.deltaTime;
            if (currentIntervalTime >= intervalTime) {
                intervalTime = 0f;
            }
        }

        if (!startPreload)
            return;

        if (rewardedAd == null)
            return;

        // A ready ad pauses the timer without clearing it.
        if (rewardedAd.IsReadyToShow())
            return;

        if (!usePreload)
            return;

        if (currentPreLoadLimitTime <= 0)
            return;

        currentPreloadTime += UnityEngine.Time.deltaTime;
        if (currentPreloadTime >= preloadMaxTime) {
            currentPreloadTime = 0f;
            // With a budget of 5 and no fill, five timed loads follow the first one and then
            // loading stops.
            --currentPreLoadLimitTime;
            startPreload = false;
            rewardedAd.LoadAd();
        }
    }
}
