public class BaiduRateUs {
    /// <summary>
    /// 初始化第一次可以弹出评分窗口的时间
    /// </summary>
    /// <param name="time">Time.</param>
    public void InitData(int time){
        DAP.AppRater.SetFirstShowTime(time);
    }

    /// <summary>
    /// 显示评分窗口
    /// 第一次显示的时间由
    /// 初始化时设置的时间决定
    /// </summary>
    public void Show() {
        DAP.AppRater.ShowRatingDialog();
    }
}
