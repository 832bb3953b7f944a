// Stand-in for the DAP ad SDK, an ad service that is not rebuilt: only the members that src/ calls.
// A load answers at once: a fill when the placement ID is positive, else the error callback with
// 1001, no fill. Showing a loaded ad presents it and the person watching closes it at once; a shown
// ad is not ready again until the next load. What the SDK would put on screen it writes to the log.
using System;
using UnityEngine;

namespace DAP
{
    public enum AdPosition { Top, Bottom }

    static class Service
    {
        public const int NoFill = 1001;

        public static bool Load(string ad, int pid) {
            Debug.Log(string.Format("DAP {0} {1}: load, {2}", ad, pid, pid > 0 ? "filled" : "no fill"));
            return pid > 0;
        }

        public static bool Show(string ad, int pid, bool loaded) {
            if (loaded)
                Debug.Log(string.Format("DAP {0} {1}: shown", ad, pid));
            return loaded;
        }
    }

    public class BannerAd
    {
        public Action BannerAdLoaded;
        public Action<string> BannerAdError;
        public Action BannerAdClicked;

        readonly int pid;
        readonly AdPosition position;
        bool loaded;

        public BannerAd(int pid, AdPosition position) {
            this.pid = pid;
            this.position = position;
        }

        public void LoadAd() {
            loaded = Service.Load("BannerAd", pid);
            if (loaded) BannerAdLoaded();
            else BannerAdError(Service.NoFill + " no fill");
        }

        public void Show() {
            if (Service.Show("BannerAd", pid, loaded))
                Debug.Log("DAP BannerAd " + pid + ": at the " + position);
        }

        public void HideAd() {
            Debug.Log("DAP BannerAd " + pid + ": hidden");
        }

        public void SetPosition(int x, int y) {
            Debug.Log(string.Format("DAP BannerAd {0}: offset {1},{2} from the {3}", pid, x, y, position));
        }

        public int GetWidthInPixels() { return loaded ? 320 : 0; }

        public int GetHeightInPixels() { return loaded ? 50 : 0; }

        public void Dispose() { loaded = false; }
    }

    public class InterstitialAd
    {
        public Action InterstitialAdReceive;
        public Action InterstitialAdPresent;
        public Action InterstitialAdClicked;
        public Action InterstitialAdDismissed;
        public Action<int> InterstitialAdError;

        readonly int pid;
        bool loaded;

        public InterstitialAd(int pid) { this.pid = pid; }

        public void LoadAd() {
            loaded = Service.Load("InterstitialAd", pid);
            if (loaded) InterstitialAdReceive();
            else InterstitialAdError(Service.NoFill);
        }

        public bool IsReadyToShow() { return loaded; }

        public void ShowAd() {
            if (!Service.Show("InterstitialAd", pid, loaded))
                return;
            loaded = false;
            InterstitialAdPresent();
            InterstitialAdDismissed();
        }

        public void Dispose() { loaded = false; }
    }

    public class VideoAd
    {
        public Action VideoAdPlayable;
        public Action VideoAdStart;
        public Action<bool, bool> VideoAdEnd;
        public Action<int> VideoAdError;

        readonly int pid;
        bool loaded;

        public VideoAd(int pid) { this.pid = pid; }

        public void LoadAd() {
            loaded = Service.Load("VideoAd", pid);
            if (loaded) VideoAdPlayable();
            else VideoAdError(Service.NoFill);
        }

        public bool IsAdPlayable() { return loaded; }

        /// <summary>Plays the video, watched to its end and not clicked.</summary>
        public void PlayAdVideo() {
            if (!Service.Show("VideoAd", pid, loaded))
                return;
            loaded = false;
            VideoAdStart();
            VideoAdEnd(true, false);
        }

        public void Dispose() { loaded = false; }
    }

    public class RewardedAd
    {
        public Action RewardedAdLoaded;
        public Action RewardedAdPresent;
        public Action RewardedAdClicked;
        public Action RewardedAdDismissed;
        public Action<string> RewardedAdError;
        public Action<int> RpcError;

        readonly int pid;
        bool loaded;

        public RewardedAd(int pid) { this.pid = pid; }

        public void LoadAd() {
            loaded = Service.Load("RewardedAd", pid);
            if (loaded) RewardedAdLoaded();
            else RewardedAdError(Service.NoFill + " no fill");
        }

        public bool IsReadyToShow() { return loaded; }

        /// <summary>Shows the ad, watched to its end: RpcError(1) grants the reward.</summary>
        public void ShowAd() {
            if (!Service.Show("RewardedAd", pid, loaded))
                return;
            loaded = false;
            RewardedAdPresent();
            RpcError(1);
            RewardedAdDismissed();
        }

        // No auction runs here, so no ad has a price.
        public float GetECPM() { return 0f; }

        public int GetECPMLevel() { return 0; }

        public void Dispose() { loaded = false; }
    }

    public class ExitAd
    {
        public Action ExitAdReceived;
        public Action ExitAdPresent;
        public Action ExitAdClicked;
        public Action ExitAdCanceled;
        public Action ExitAdDismissed;
        public Action ExitAdExit;
        public Action<int> ExitAdError;

        readonly int pid;
        bool loaded;

        public ExitAd(int pid) { this.pid = pid; }

        public void Load() {
            loaded = Service.Load("ExitAd", pid);
            Fill();
        }

        /// <summary>Answers whether an exit ad is loaded.</summary>
        public void Fill() {
            if (loaded) ExitAdReceived();
            else ExitAdError(Service.NoFill);
        }

        /// <summary>Shows the exit dialog, in which the person picks exit.</summary>
        public void Show() {
            if (!Service.Show("ExitAd", pid, loaded))
                return;
            loaded = false;
            ExitAdPresent();
            ExitAdExit();
        }
    }

    public static class NotificationAd
    {
        /// <summary>Raised by the device (a test, a run) with the view and the click.</summary>
        public static Action<bool, bool> Callback;

        public static void Load(int pid) {
            if (Service.Load("NotificationAd", pid))
                Debug.Log("DAP NotificationAd " + pid + ": posted");
        }
    }

    public static class AppRater
    {
        static int firstShowHours;

        public static void SetFirstShowTime(int hours) {
            firstShowHours = hours;
        }

        /// <summary>Shows the dialog once firstShowHours have passed since start.</summary>
        public static void ShowRatingDialog() {
            if (Time.realtimeSinceStartup >= firstShowHours * 3600f)
                Debug.Log("DAP AppRater: rating dialog shown");
        }
    }
}
