/// <summary>
/// Wraps a DAP.BannerAd. InitData creates it with an ID and an anchor position, hooks logging
/// callbacks, and loads only when the banner is active. Each load error arms a 3-second retry,
/// which Update counts down with Time.deltaTime before calling LoadAd again; every error re-arms
/// it. Show, Hide and SetPosition keep isShow current, so SetPosition can reveal a hidden banner
/// before moving it. Every public member does nothing, or returns 0, when the banner is inactive or
/// not yet created.
/// </summary>
public class BaiduBannerAd {
    
    float preloadTime;
    bool startPreload;
    bool isActive;
    bool isShow = false;

    DAP.BannerAd bannerAd;

    public void InitData(bool isActiveBannerAD, int PID, DAP.AdPosition adPosition = DAP.AdPosition.Bottom) {
        isActive = isActiveBannerAD;
        preloadTime = 0f;
        startPreload = false;
        isShow = false;

        bannerAd = new DAP.BannerAd(PID, adPosition);
        bannerAd.BannerAdLoaded = delegate () {
            BaiduAds.Trace("横幅广告 宽 : " + bannerAd.GetWidthInPixels() + ", 高 : " + bannerAd.GetHeightInPixels());
        };
        bannerAd.BannerAdError = delegate (string errorMessage) {
            BaiduAds.Trace("横幅广告 加载错误 : " + errorMessage);
            // Arms the retry that Update consumes; for example, an error now leads to a LoadAd
            // about 3 seconds of frames later.
            startPreload = true;
            preloadTime = 3f;
        };
        bannerAd.BannerAdClicked = delegate () { BaiduAds.Trace("横幅广告 点击"); };

        // The ad object is created even when inactive, but nothing is requested until it is
        // active.
        if(isActive)
            bannerAd.LoadAd();
    }

    /// <summary>
    /// 显示横幅广告
    /// </summary>
    public void Show() {
        if (!isActive || bannerAd == null)
            return;

        isShow = true;
        bannerAd.Show();
    }

    /// <summary>
    /// 隐藏横幅广告
    /// </summary>
    public void Hide() {
        if (!isActive || bannerAd == null)
            return;

        isShow = false;
        bannerAd.HideAd();
    }

    /// <summary>
    /// Ignores isActive, because the ad object exists whether or not the banner was activated.
    /// </summary>
    public void Dispose() {
        if (bannerAd == null)
            return;

        bannerAd.Dispose();

    }

    /// <summary>
    /// 设置横幅广告的偏差位置
    /// 横幅广告设定的默认位置是显示的底部和顶部
    /// 传入的y值，实际是相对于默认位置的偏差值
    /// 传入 0,0 则显示的位置还是默认的底部和顶部
    /// 用于服务器动态控制广告位置的情况
    /// </summary>
    /// <param name="x">x, 偏差值</param>
    /// <param name="y">y, 偏差值</param>
    public void SetPosition(int x, int y) {
        if (!isActive || bannerAd == null)
            return;

        // A hidden banner is shown before the offset is applied, so calling SetPosition by itself
        // makes the banner visible.
        if (isShow) {
            bannerAd.SetPosition(x, y);
        }else {
            isShow = true;
            bannerAd.Show();
            bannerAd.SetPosition(x, y);
        }
    }

    /// <summary>
    /// 获取横幅广告的宽度
    /// </summary>
    public int width {
        get {
            if (!isActive || bannerAd == null)
                return 0;

            return bannerAd.GetWidthInPixels();
        }
    }

    /// <summary>
    /// 获取横幅广告的高度
    /// </summary>
    public int height {
        get {
            if (!isActive || bannerAd == null)
                return 0;

            return bannerAd.GetHeightInPixels();
        }
    }

    public void Update() {
        // The countdown runs only when the banner is active and an error has armed it.
        if (!isActive || bannerAd == null || !startPreload)
            return;

        preloadTime -= UnityEngine.Time.deltaTime;
        // Disarms before loading, so a single expiry issues exactly one LoadAd until the next
        // error.
        if(preloadTime <= 0f){
            startPreload = false;
            bannerAd.LoadAd();
        }
    }
}
