/*
 * Checks behaviour tied to the app's lifecycle and scenes: the entry menu's demo scenes, analytics
 * callbacks on pause, resume and quit, reminders scheduled when focus is lost, the iOS
 * notification call, two per-frame components, event args through the event system, and closing
 * all panels. Lifecycle changes are sent as Run commands and their effects read from stub
 * recorders that GameTest clears.
 */
using System;
using System.Linq;
using GameMain;
using SUIFW;
using UnityEngine;
using Xunit;

public class LifecycleTests : GameTest
{
    [Theory]
    [InlineData("AnalyticsEntry", "AnalyticsEntry")]
    [InlineData("Push", "PushDemo")]
    [InlineData("Social", "SocialDemo")]
    public void EntryMenuLoadsTheDemoScenes(string label, string scene)
    {
        Start();
        // Clicking a GUI label in the Entry scene must load the matching scene and remove the
        // Entry object.
        Run("scene Entry", "gui " + label);
        Assert.Equal(scene, Engine.ActiveScene);
        Assert.Null(Find("Entry"));
    }

    [Fact]
    public void AnalyticsHearsPauseResumeAndQuitInEveryScene()
    {
        Start();
        // The analytics callback object exists even in the Entry scene and gets pause, resume and
        // quit in that order.
        Run("scene Entry", "pause on", "pause off", "quit");
        Assert.NotNull(Find(nameof(UmengAndroidLifeCycleCallBack)));
        Assert.Equal(new[] { "onPause", "onResume", "onKillProcess" }, Umeng.Analytics.Reports);
    }

    [Fact]
    public void LosingFocusSchedulesRemindersOfTheIncome()
    {
        Start();
        // Reminders fall every 3 h for 24 steps, skipping any whose hour of day is 6 or earlier:
        // from 22 h, step 2 lands at 4 h and is dropped.
        int hour = DateTime.Now.Hour;
        Run("focus off");
        var expected = Enumerable.Range(1, 24).Where(i => (hour + 3 * i) % 24 > 6).ToList();
        Assert.Equal(expected, LocalNotification.Scheduled.Select(n => n.Id));
        var last = LocalNotification.Scheduled.Last();
        // The delay is the id times 3 h in milliseconds, and the profit is 54000 times the id,
        // shortened without decimals.
        Assert.Equal(10800000L * last.Id, last.DelayMs);
        Assert.Equal($"It has been {3 * last.Id} hours since you left the game.", last.Title);
        Assert.Contains(Unit2String.StringToUnit((54000 * last.Id).ToString(), false) + " profit", last.Message);
        // Regaining focus cancels them all, and with the main form destroyed losing focus
        // schedules none.
        Run("focus on");
        Assert.Empty(LocalNotification.Scheduled);
        UnityEngine.Object.Destroy(MainUIForm.Current.gameObject);
        Run("wait 0.1", "focus off");
        Assert.Empty(LocalNotification.Scheduled);
    }

    [Fact]
    public void IOSMessageIsScheduledAtItsDate()
    {
        var date = new DateTime(2027, 1, 2, 9, 0, 0);
        // Called without Start; GameTest never clears the iOS stub's list, so the last entry is
        // read, and the true flag gives a daily repeat.
        LocalPushComponent.StartPushIOSMessage("come back", date, true);
        var notification = UnityEngine.iOS.NotificationServices.scheduledLocalNotifications.Last();
        Assert.Equal((date, "come back", UnityEngine.iOS.CalendarUnit.Day), (notification.fireDate, notification.alertBody, notification.repeatInterval));
    }

    [Fact]
    public void FollowerTracksItsTargetAndIconPulses()
    {
        Start();
        var target = new GameObject("target");
        // UpdatePosition copies its target's position within one frame; UIIconScale's scale is
        // sampled every 0.034 s for about 10 s and must swing between about 1 and 1.2.
        var follower = new GameObject("follower").AddComponent<UpdatePosition>();
        follower.m_tf = target.transform;
        var icon = new GameObject("icon").AddComponent<UIIconScale>();
        target.transform.position = new Vector3(3, 4, 5);
        Run("wait 0.1");
        Assert.Equal(target.transform.position, follower.transform.position);
        float max = 0, min = 2;
        for (int i = 0; i < 300; i++)
        {
            Run("wait 0.034");
            max = Math.Max(max, icon.transform.localScale.x);
            min = Math.Min(min, icon.transform.localScale.x);
        }
        Assert.InRange(max, 1.2f, 1.22f);
        Assert.InRange(min, 0.98f, 1f);
    }

    [Fact]
    public void ResourceProgressReachesItsSubscriber()
    {
        Start();
        UpdateResourcesProcessEventArgs seen = null;
        // The handler copies the fired args into a new object with Fill, so the copy keeps its
        // values while args.Clear resets the original to zeros.
        GameEntry.Event.Subscribe(UpdateResourcesProcessEventArgs.EventId, (sender, e) => seen = new UpdateResourcesProcessEventArgs(0, 0, 0, 0).Fill((UpdateResourcesProcessEventArgs)e));
        var args = new UpdateResourcesProcessEventArgs(10, 4, 2048L, 512L);
        GameEntry.Event.Fire(this, args);
        Assert.Equal((10, 4, 2048L, 512L), (seen.NeedUpdateResourcesTotalCount, seen.CurrentUpdatedResourcesTotalCount, seen.NeedUpdateResourcesTotalSize, seen.CurrentUpdatedResourcesTotalSize));
        args.Clear();
        Assert.Equal((0, 0, 0L, 0L), (args.NeedUpdateResourcesTotalCount, args.CurrentUpdatedResourcesTotalCount, args.NeedUpdateResourcesTotalSize, args.CurrentUpdatedResourcesTotalSize));
    }

    [Fact]
    public void CloseAllClosesEveryOpenPanel()
    {
        Start();
        Assert.False(Data.OtherUIIsOpen);
        var forms = new[] { nameof(NewCarUIForm), nameof(SignUIForm), nameof(ShopUIForm), nameof(BaseViewUIForm), nameof(AppraisUIForm) };
        foreach (var form in forms) UIManager.GetInstance().ShowUIForms(form);
        // The result panel is opened through its own method: 1500 shows as 1.50K with a count of
        // 3.
        SuperMineResultUIForm.Instance.SetSuperMineResultPanel(true, "1500", 3);
        Assert.Equal(("1.50K", "3"), (SuperMineResultUIForm.Instance.m_txtIncome.text, Text("m_txtCount")));
        Assert.True(Data.OtherUIIsOpen);
        // CloseAllUIForm must close every listed form and the result panel but leave the main form
        // shown.
        Data.CloseAllUIForm();
        Assert.False(Data.OtherUIIsOpen);
        Assert.False(SuperMineResultUIForm.Instance.IsShow);
        Assert.All(forms, form => Assert.False(Shown(form)));
        Assert.True(Shown(nameof(MainUIForm)));
    }
}
