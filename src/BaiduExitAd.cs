/// <summary>
/// Wraps a DAP.ExitAd that InitData loads at once. Each error schedules a reload 10 seconds later
/// through Update, while the retry budget of 5 lasts. A dismissal refills the budget and schedules
/// a reload. Update also opens the ad whenever Escape is pressed, and the ad's exit callback quits
/// the application. Show and Update do nothing before InitData, but Fill requires InitData to have
/// run.
/// </summary>
public class BaiduExitAd {
    int loadTimes;
    float preloadTime;
    bool startPreload;

    DAP.ExitAd exitAd;

    /// <summary>
    /// 显示退出广告
    /// </summary>
    public void Show() {
        if (exitAd == null)
            return;

        exitAd.Show();
    }

    /// <summary>
    /// 判断退出广告是否可以展示
    /// </summary>
    public void Fill() {
        exitAd.Fill();
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    public void InitData(int PID) {
        exitAd = new DAP.ExitAd(PID);
        startPreload = false;
        loadTimes = 5;
        exitAd.ExitAdError = delegate(int errorCode) {
            BaiduAds.Trace(string.Format("退出广告 错误 : {0}", BaiduAdError.GetErrorCode(errorCode)));
            // With the budget at 5, five consecutive errors schedule five reloads; the sixth error
            // is only logged.
            if(loadTimes <= 0)
                return;
            --loadTimes;
            Preload();
        };

        exitAd.ExitAdReceived = delegate() {
            BaiduAds.Trace("退出广告 已经加载");
            // Clears any pending retry, so a reload queued by an earlier error does not fire after
            // a successful load.
            startPreload = false;
        };

        exitAd.ExitAdCanceled = delegate() {
            BaiduAds.Trace("退出广告 取消");
        };

        exitAd.ExitAdClicked = delegate() {
            BaiduAds.Trace("退出广告 点击");
        };

        exitAd.ExitAdDismissed = delegate() {
            BaiduAds.Trace("退出广告 关闭");
            // Refills the budget so the next cycle gets a full 5 retries, then reloads 10 seconds
            // later.
            loadTimes = 5;
            Preload();
        };

        exitAd.ExitAdExit = delegate() {
            BaiduAds.Trace("退出游戏");
            UnityEngine.Application.Quit();
        };

        exitAd.ExitAdPresent = delegate() {
            BaiduAds.Trace("退出广告 展示回调");
        };

        exitAd.Load();
    }

    void Preload() {
        preloadTime = 10f;
        startPreload = true;
    }

    /// <summary>
    /// 更新
    /// </summary>
    public void Update() {
        if(exitAd == null)
            return;

        if(startPreload){
            preloadTime -= UnityEngine.Time.deltaTime;
            if(preloadTime <= 0){
                startPreload = false;
                exitAd.Load();
            }
        }

        // Checked every frame, even while a retry is pending. On Android, Unity reports the back
        // button as Escape.
        if(UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape)){
            exitAd.Show();
        }
    }
}
