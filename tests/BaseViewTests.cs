/*
 * Checks the base view: opening and closing it, buying technology levels with coins, the timed
 * base upgrade once technologies are full, the discount video, browsing locked levels and the
 * upgrade effect. Each test goes through Open, which starts from a JSON save, clicks the base
 * button and waits one second before anything is read. Costs and labels are read from UI objects
 * by name, and levels from the BaseSystem singleton that GameTest resets before each test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BaseViewTests : GameTest
{
    void Open(string prefs)
    {
        Start(prefs);
        Run("click m_btnBase", "wait 1");
    }

    [Fact]
    public void BaseButtonOpensTheViewAndReturnClosesIt()
    {
        Open("{}");
        Assert.True(Shown("BaseViewUIForm"));
        // Opening hides the main screen's top bar and 3D UI, and closing must bring both back.
        Assert.False(Shown("m_goTop"));
        Assert.False(Shown("MainUIForm3DUI"));
        // The view must settle at full scale, with the skill view at its origin and the level 1
        // airship shown.
        Assert.Equal(Vector3.one, BaseViewUIForm.Current.transform.localScale);
        Assert.Equal(Vector3.zero, Find("skillView").transform.localPosition);
        Assert.True(Shown("airship_001(Clone)"));
        Run("click returnBtn", "wait 1");
        Assert.False(Shown("BaseViewUIForm"));
        Assert.True(Shown("m_goTop"));
        Assert.True(Shown("MainUIForm3DUI"));
    }

    [Fact]
    public void TechnologyUpgradeTakesTheNextLevelsCost()
    {
        // Technology 0 costs 200 at level 0, so 700 coins leave 500; at level 1 it costs 360 and
        // its buff label moves from 110% to 120%.
        Open("{\"Coin\": \"700\"}");
        Assert.Equal("200", Text("costText0"));
        Assert.Equal("110%", Text("m_txtBuffs10"));
        Run("click upBtns0");
        Assert.Equal("500", ArchiveManager.Coin);
        Assert.Equal(1, BaseSystem.Instance.currentTechnologiesLevel[0]);
        // One level out of a limit of five fills a fifth of the bar, 0.2.
        Assert.Equal(0.2f, Find("bars0").GetComponent<UnityEngine.UI.Image>().fillAmount, 3);
        Assert.Equal(("1", "110%", "360", "120%"), (Text("names0"), Text("skill0"), Text("costText0"), Text("m_txtBuffs10")));
        // Technology 2 takes the remaining 500, leaving 0 coins; after that, technology 0's button
        // shows the blue sprite and clicking technology 1 buys nothing.
        Run("click upBtns2");
        Assert.Equal("0", ArchiveManager.Coin);
        Assert.Equal("ui_shop_button_blue", Find("upBtns0").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Run("click upBtns1");
        Assert.Equal(0, BaseSystem.Instance.currentTechnologiesLevel[1]);
    }

    [Fact]
    public void FullTechnologiesSwapThePanelForTheBaseUpgrade()
    {
        // Levels 5, 5 and 4 against a limit of 5: the full technology 0 hides its button and two
        // of the three stars show; buying technology 2's last level swaps the skill view for the
        // upgrade button, costed at 50.00K.
        Open("{\"Coin\": \"100000000\", \"TechLv0\": 5, \"TechLv1\": 5, \"TechLv2\": 4}");
        Assert.False(Shown("upBtns0"));
        Assert.True(Shown("skillView"));
        Assert.Equal(new[] { true, true, false }, BaseEffectController.Instance.m_goStars.Select(s => s.activeSelf));
        Run("click upBtns2");
        Assert.True(Shown("upgradeBtn"));
        Assert.False(Shown("skillView"));
        Assert.Equal("50.00K", Text("costText3"));
    }

    [Fact]
    public void BaseUpgradeRunsItsTimerThenRaisesTheLimit()
    {
        // 60000 coins less the 50000 upgrade cost leave 10000; the timer runs for about 60 s and
        // reads 00:00:59 after half a second.
        Open("{\"Coin\": \"60000\", \"TechLv0\": 5, \"TechLv1\": 5, \"TechLv2\": 5}");
        Run("click upgradeBtn", "wait 0.5");
        Assert.Equal("10000", ArchiveManager.Coin);
        Assert.True(Shown("countDowm"));
        Assert.Equal("00:00:59", Text("countDowmText"));
        // After the ad and 20 more seconds the timer reads 00:00:09 rather than about 39, so the
        // video took 30 s off it.
        Run("click adBtn", "wait 20");
        Assert.Equal("00:00:09", Text("countDowmText"));
        // A second click while the timer runs charges nothing.
        Run("click upgradeBtn");
        Assert.Equal("10000", ArchiveManager.Coin);
        Run("wait 10");
        // When the timer ends the base reaches level 2, the technology limit rises to 10 and the
        // technology panel returns, with technology 0's bar at 0.
        Assert.Equal(2, BaseSystem.Instance.currentBaseLv);
        Assert.Equal(10, BaseSystem.Instance.currentTechLevelLimit);
        Assert.False(Shown("countDowm"));
        Assert.False(Shown("upgradeBtn"));
        Assert.True(Shown("skillView"));
        Assert.True(Shown("upBtns0"));
        Assert.Equal(0f, Find("bars0").GetComponent<UnityEngine.UI.Image>().fillAmount, 3);
    }

    [Fact]
    public void BaseUpgradeUnderWayRunsOnAfterARestart()
    {
        // The save holds an upgrade under way (total 60, current 55), so after the restart the
        // countdown runs on; the extra click costs nothing and the saved time returns to 0 at the
        // end.
        Open("{\"Coin\": \"10000\", \"TechLv0\": 5, \"TechLv1\": 5, \"TechLv2\": 5, \"TotalBaseUpgradeTime\": 60, \"CurretBaseUpgradeTime\": 55}");
        Assert.True(Shown("countDowm"));
        Assert.Equal("00:00:53", Text("countDowmText"));
        Run("click upgradeBtn", "wait 54");
        Assert.Equal("10000", ArchiveManager.Coin);
        Assert.Equal(2, BaseSystem.Instance.currentBaseLv);
        Assert.Equal(0f, Data.CurrentBaseUpgradeTime);
    }

    [Fact]
    public void EditorKeyAUpgradesTheBase()
    {
        Open("{\"Coin\": \"50000\"}");
        // Editor key A starts the upgrade even with every technology at 0, spending all 50000
        // coins and setting base_up_time to about 60 s.
        Run("editor on", "key A");
        Assert.Equal("0", ArchiveManager.Coin);
        Assert.True(TimerCtrl.Instance.GetTimer("base_up_time") > 59);
    }

    [Fact]
    public void DiscountVideoHalvesOneTechnologyUntilTheViewCloses()
    {
        Open("{\"Coin\": \"150\"}");
        // The discount video for technology 1 halves its level 0 cost to 150 while technology 0
        // stays at 200.
        Run("click m_btnDiscounts1");
        Assert.Equal(new[] { "rewarded video" }, Ads.AdNetwork.Google.Shown);
        Assert.Equal("150", Text("costText1"));
        Assert.Equal("200", Text("costText0"));
        Assert.True(BaseAdmobController.Instance.m_goDiscounts[1].activeSelf);
        Run("click upBtns1");
        Assert.Equal(1, BaseSystem.Instance.currentTechnologiesLevel[1]);
        // Reopening the view ends the discount: the mark is hidden and technology 1's level 1 cost
        // is the full 540.
        Run("click returnBtn", "wait 1", "click m_btnBase", "wait 1");
        Assert.Equal("540", Text("costText1"));
        Assert.False(BaseAdmobController.Instance.m_goDiscounts[1].activeSelf);
    }

    [Fact]
    public void BrowsingShowsHigherLevelsLocked()
    {
        Open("{}");
        // Levels above the current one show lock tips and their own airship model.
        Run("swipe up", "wait 1");
        Assert.Equal("LV:2", Text("lvText"));
        Assert.True(Shown("m_goUnlockBaseTip0"));
        Assert.True(Shown("lockLvTips"));
        Assert.True(Shown("airship_002(Clone)"));
        Assert.False(Shown("airship_001(Clone)"));
        // Three clicks of the bottom button end at LV:4, which the right button's panel also
        // shows.
        Run("click bottomBtn", "click bottomBtn", "click bottomBtn", "wait 1");
        Assert.Equal("LV:4", Text("lvText"));
        Run("click rightBtn");
        Assert.Equal("LV:4", Text("m_txtLv"));
        // The top button brings the view back to level 1, where the lock tip is gone and swiping
        // down keeps the level 1 airship.
        Run("click topBtn", "click topBtn", "click topBtn", "wait 1");
        Assert.True(Shown("airship_001(Clone)"));
        Assert.False(Shown("lockLvTips"));
        Assert.Equal("LV:1", Text("m_txtLv"));
        Run("swipe down");
        Assert.True(Shown("airship_001(Clone)"));
        // The locked upgrade shows a Coming soon tip that hides itself within 2.1 s.
        Run("click upLock");
        Assert.Equal("Coming soon", Text("m_txtTip"));
        Assert.True(Shown("m_goTip"));
        Run("wait 2.1");
        Assert.False(Shown("m_goTip"));
    }

    [Fact]
    public void UpgradeEffectPlaysTwoSecondsAndTheSoundIsPlayed()
    {
        Open("{}");
        // The effect is started directly rather than by an upgrade; it shows after 0.1 s and is
        // gone 2 s later.
        BaseViewUIForm.Current.ShowUpgradeEffect(2);
        Run("wait 0.1");
        Assert.True(Shown("m_goEffects2"));
        Run("wait 2");
        Assert.False(Shown("m_goEffects2"));
        // The sound is detected in console output, so Console.Out is swapped for a writer during
        // the call and the 0.1 s wait, then restored before asserting.
        var output = new System.IO.StringWriter();
        var console = System.Console.Out;
        System.Console.SetOut(output);
        BaseViewUIForm.Current.DelayPlaySound();
        Run("wait 0.1");
        System.Console.SetOut(console);
        Assert.Contains("PlayOneShot 10009", output.ToString());
    }
}
