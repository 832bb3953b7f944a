using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// BaiduAds's instance, Time and the console are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays Unity's part for one test: creates BaiduAds with the inspector's defaults, calls Awake and
/// steps frames, and reads what the console printed.
/// </summary>
public abstract class UnityHost : IDisposable
{
    const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
    const float Frame = 0.125f;

    readonly TextWriter console = Console.Out;
    readonly StringWriter log = new StringWriter();
    protected BaiduAds ads;

    protected UnityHost() {
        Time.deltaTime = 0f;
        Time.realtimeSinceStartup = 0f;
        Input.keyDown = KeyCode.None;
        Application.quitRequested = false;
        Console.SetOut(log);
    }

    public void Dispose() {
        Console.SetOut(console);
    }

    protected void Start(Action<BaiduAds> inspector = null) {
        ads = new BaiduAds();
        ShowLog(true);
        if (inspector != null) inspector(ads);
        typeof(BaiduAds).GetMethod("Awake", Private).Invoke(ads, null);
    }

    protected void ShowLog(bool on) {
        typeof(BaiduAds).GetField("showLog", Private).SetValue(ads, on);
    }

    /// <summary>Runs frames for the given seconds; the key, if any, is pressed in the first.</summary>
    protected void Frames(float seconds, KeyCode key = KeyCode.None) {
        for (float t = 0f; t < seconds; t += Frame) {
            Time.deltaTime = Frame;
            Time.realtimeSinceStartup += Frame;
            Input.keyDown = t == 0f ? key : KeyCode.None;
            typeof(BaiduAds).GetMethod("Update", Private).Invoke(ads, null);
        }
    }

    protected string Log() {
        return log.ToString();
    }

    protected int Count(string text) {
        return Regex.Matches(log.ToString(), Regex.Escape(text)).Count;
    }
}
