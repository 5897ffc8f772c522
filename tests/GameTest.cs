// Starts the example's main scene afresh for each test, and fails a test in which a script threw.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using GameMain;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base for all test classes here; xUnit makes a new instance per test, so each test has its own
/// temporary save file, and tests run one at a time because engine and game state are static.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected string saveFile = Path.GetTempFileName();

    /// <summary>Starts the game from a save file with these PlayerPrefs, in JSON.</summary>
    protected void Start(string prefs = "{}")
    {
        Engine.Reset();
        // The singletons' private static instance fields are nulled by reflection, and static
        // flags and stub recorders cleared, so nothing carries over from the previous test.
        foreach (var type in new[] { typeof(Singleton<BaseSystem>), typeof(Singleton<TechnologySystem>), typeof(Singleton<EventMgr>) })
            type.GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        PlayerController.InBossScene = false;
        SuperMineGuideTip.IsGuide = false;
        OtherFrameWorkDataComponent.BaseUpgradeAdmobType = BaseUpgradeAdmob.None;
        Purchasing.Store.Clear();
        Ads.AdNetwork.Google.Shown.Clear();
        Ads.AdNetwork.Facebook.Shown.Clear();
        AppsFlyerSDK.AppsFlyer.Events.Clear();
        Umeng.Analytics.Reports.Clear();
        LocalNotification.Scheduled.Clear();
        // A fixed seed makes every random roll repeat from run to run.
        UnityEngine.Random.InitState(7);
        File.WriteAllText(saveFile, prefs);
        Program.Start(saveFile);
    }

    protected static OtherFrameWorkDataComponent Data => GameEntry.OtherData;

    protected static GameObject Find(string name) => Engine.Objects.FirstOrDefault(g => g.name == name);

    protected static bool Shown(string name) => Find(name)?.activeInHierarchy == true;

    protected static string Text(string name) => Find(name).GetComponent<Text>().text;

    protected static void Run(params string[] commands)
    {
        foreach (var command in commands) Program.Run(command);
    }

    public void Dispose()
    {
        File.Delete(saveFile);
        // Any error the engine logged during the test fails it here, after the file is deleted.
        Assert.Empty(Engine.Errors);
    }
}
