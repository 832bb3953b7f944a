/*
 * Loads a notification ad for the given ID and forwards the SDK callback's view result and click
 * result to two optional listeners.
 */
using UnityEngine.Events;

public class BaiduNotificationAd {
    public UnityAction<bool> success;
    public UnityAction<bool> clicked;

    public void InitData(int PID) {
        DAP.NotificationAd.Load(PID);
        DAP.NotificationAd.Callback = delegate (bool isSuccessfulView, bool isCallToActionClicked) {
            // Each listener is null-checked, so either can be left unset.
            if (success != null) success(isSuccessfulView);
            if (clicked != null) clicked(isCallToActionClicked);
        };
    }
}
