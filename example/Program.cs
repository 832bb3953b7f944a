// Plays Unity's part for BaiduAds: creates the component with the inspector's values, calls Awake
// once and Update about every 1/60 s. A line typed on the console is the Android back key, pressed
// in the next frame. It stops once the game has called Application.Quit, or when the input ends.
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using UnityEngine;

const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

var ads = new BaiduAds();
typeof(BaiduAds).GetField("showLog", Private).SetValue(ads, true);
typeof(BaiduAds).GetMethod("Awake", Private).Invoke(ads, null);
var update = typeof(BaiduAds).GetMethod("Update", Private);

int linesRead = 0;
bool inputEnded = false;
var reader = new Thread(() => {
    while (System.Console.ReadLine() != null)
        Interlocked.Increment(ref linesRead);
    Volatile.Write(ref inputEnded, true);
}) { IsBackground = true };
reader.Start();

var clock = Stopwatch.StartNew();
while (!Application.quitRequested) {
    Thread.Sleep(1000 / 60);
    bool ended = Volatile.Read(ref inputEnded);
    bool backPressed = Interlocked.Exchange(ref linesRead, 0) > 0;
    float now = (float)clock.Elapsed.TotalSeconds;
    Time.deltaTime = now - Time.realtimeSinceStartup;
    Time.realtimeSinceStartup = now;
    Input.keyDown = backPressed ? KeyCode.Escape : KeyCode.None;
    update.Invoke(ads, null);
    if (ended && !backPressed)
        break;
}
