/*
 * Wraps a DAP.VideoAd with the same delayed, budgeted reload scheme as the interstitial wrapper,
 * plus per-show listeners. InitData loads at once and hooks the callbacks: playable refills the
 * budget; an error calls the not-fill listener and arms a retry; start marks the ad as showing;
 * and end reports the view and click results, records a successful view's time and schedules one
 * reload. Update counts deltaTime toward preloadTime and spends one budget unit per timed load.
 * isShow also stays true for videoWaitTime seconds after a successful view, and the interstitial
 * wrapper reads it.
 */
using UnityEngine;
using UnityEngine.Events;

public class BaiduVideoAd {
    private int preLoadLimitTime;
    private int currentPreLoadLimitTime;
    private float preloadTime;
    private bool usePreload;
    private bool startPreload;
    private float currentPreloadTime;
    private DAP.VideoAd videoAd;
    private UnityAction<bool> successCallback;
    private UnityAction notFillCallback;
    private UnityAction<bool> clickVideoCallback;
    /// <summary>
    /// 0 means no successful view yet; the isShow getter tests &gt; 0 so the wait window applies
    /// only after one.
    /// </summary>
    private float lastPlayTime;
    private float videoWaitTime;
    private bool m_IsShow;
    public bool isShow
    {
        // With videoWaitTime 2 and a view ending at 50s, isShow stays true until 52s even though
        // m_IsShow is already false.
        get { return m_IsShow || (lastPlayTime > 0 && Time.realtimeSinceStartup - lastPlayTime < videoWaitTime); }
        private set { m_IsShow = value; }
    }

    public void Prepare(bool reset = false) {
        if (videoAd == null || videoAd.IsAdPlayable()) return;
        if(usePreload) {
            currentPreloadTime = 0;
            // reset restores the full retry budget; otherwise the remaining budget stays.
            if(reset)
            currentPreLoadLimitTime = preLoadLimitTime;
            startPreload = false;
        }
        videoAd.LoadAd();
    }

    public void Show() {
        if (videoAd == null) return;
        // Drops the earlier success listener, but click and not-fill listeners set by a previous
        // Show stay attached. When nothing is playable, this overload neither plays nor loads.
        successCallback = null;
        if (videoAd.IsAdPlayable()) {
            videoAd.PlayAdVideo();
        }
    }

    public bool IsReady
    {
        get
        {
            if (videoAd == null) return false;
            if (!videoAd.IsAdPlayable()) return false;
            // Reports not ready while an interstitial is on screen.
            if (BaiduAds.interstitialAd.isShow) return false;
            return true;
        }
    }

    /// <summary>
    /// notFill runs at once when nothing is playable. It is also stored and runs again on any later
    /// load error, including timed retries.
    /// </summary>
    public void Show(UnityAction<bool> success, UnityAction notFill, UnityAction<bool> clickVideo = null) {
        if (videoAd == null) {
            if (notFill != null) notFill();
            return;
        }
        if (videoAd.IsAdPlayable()) {

            clickVideoCallback = clickVideo;
            successCallback = success;
            notFillCallback = notFill;
           
            videoAd.PlayAdVideo();
            
        }
        else
        {
            if (notFill != null) notFill();
        
            // This immediate load does not spend retry budget.
            currentPreloadTime = 0;
            startPreload = false;
            videoAd.LoadAd();
        }
    }
    public void Dispose() {
        currentPreloadTime = 0;
        currentPreLoadLimitTime = 0;
        if (videoAd == null) return;
        videoAd.Dispose();
    }
    public void InitData(int PID, bool usePreload,float preloadTime,int preLoadLimitTime,float videoWaitTime) {
        this.preloadTime = preloadTime;
        this.usePreload = usePreload;
        this.preLoadLimitTime = preLoadLimitTime;
        this.videoWaitTime = videoWaitTime;
        isShow = false;
        startPreload = false;
        lastPlayTime = 0;
        if (usePreload) {
            currentPreloadTime = 0;
            currentPreLoadLimitTime = preLoadLimitTime;
        }
        videoAd = new DAP.VideoAd(PID);
        videoAd.VideoAdEnd = (isSuccessfulView, isCallToActionClicked) =>
        {
           
            isShow = false;
            if (successCallback != null)
            {
                successCallback(isSuccessfulView);
            }
            if (clickVideoCallback != null) // 如果点击了视频 比如下载
            {
                clickVideoCallback(isCallToActionClicked);
            }
            if (isSuccessfulView)
            {
                lastPlayTime = Time.realtimeSinceStartup;
                if (usePreload)
                {
                    // A budget of exactly 1 allows one timed reload after preloadTime; if that
                    // load fails, OnPreloadRetry finds 0 and stops, and only a playable callback
                    // refills the budget.
                    currentPreLoadLimitTime = 1;
                    OnPreloadRetry();
                }
            }
        };

        videoAd.VideoAdError = errorCode =>
        {
            BaiduAds.Trace("视频广告 错误 : " + BaiduAdError.GetErrorCode(errorCode));
            // Uses the listener stored by the last Show with arguments, so it can fire long after
            // that call.
            if (notFillCallback != null) notFillCallback();
            OnPreloadRetry();
        };

        //广告已经准备好，可以调用PlayVideo()播放了
        videoAd.VideoAdPlayable = ()=>
        {
            BaiduAds.Trace("视频广告已经准备好，可以调用PlayVideo()方法");
            if (usePreload)
            {
                currentPreLoadLimitTime = preLoadLimitTime;
            }
        };

        //广告开始播放
        videoAd.VideoAdStart = ()=>{
            BaiduAds.Trace("视频广告开始播放时回调");
            isShow = true;
        };
        videoAd.LoadAd();
    }

    private void OnPreloadRetry()
    {
        
        if (!usePreload || currentPreLoadLimitTime <= 0) return;
        currentPreloadTime = 0;
        startPreload = true;
    }

    public void Update() {
        if (!startPreload) return;
        // Leaves the timer armed but paused while an ad is playable or the budget is spent.
        if (videoAd == null || videoAd.IsAdPlayable()||!usePreload || currentPreLoadLimitTime <= 0) {
            return;
        }
        currentPreloadTime += Time.deltaTime;
        if (currentPreloadTime >= preloadTime) {
            currentPreloadTime = 0;
            // The budget is spent when the load is issued, before its result is known.
            --currentPreLoadLimitTime;
            startPreload = false;
            videoAd.LoadAd();
        }
    }
}
