/*
 * Checks the boss battle: when its countdown brings the boss scene, what car level or stop blocks
 * it, editor keys that load a boss directly, how hits change its health, and how a battle ends in
 * a win or a loss. Boss looks up the BossController object by name on every read, so it becomes
 * null once the boss object is destroyed.
 */
using GameMain;
using SUIFW;
using Xunit;

public class BossTests : GameTest
{
    static BossController Boss => Find(nameof(BossController))?.GetComponent<BossController>();

    [Fact]
    public void BossComesAfterUnblockedPlay()
    {
        Start("{\"CarCurrentMaxLv\": 5}");
        Data.StopExcuteUFO();
        // An open GetUIForm holds the boss countdown back: after 250 s it still has 120 to 240 s
        // left, and it only runs down once all forms are closed.
        UIManager.GetInstance().ShowUIForms(nameof(GetUIForm));
        Run("wait 250");
        float left = Data.BossBattleSceneCountTime;
        Assert.InRange(left, 120f, 240f);
        Data.CloseAllUIForm();
        // The scene is not loaded half a second before the read time ends and is loaded one second
        // later; InvariantCulture keeps a dot as the decimal separator in the command.
        Run("wait " + (left - 0.5f).ToString(System.Globalization.CultureInfo.InvariantCulture));
        Assert.False(PlayerController.InBossScene);
        Run("wait 1");
        Assert.True(PlayerController.InBossScene);
        Assert.True(Data.ExcuteBossBattle);
        // CurrentBoss lies from 1 to 3, and its cast to BossType must equal CurrentBossType.
        Assert.InRange(Data.CurrentBoss, 1, 3);
        Assert.Equal((GameWinUIForm.BossType)Data.CurrentBoss, Data.CurrentBossType);
        Assert.NotNull(Boss);
        Assert.Equal(1, Data.BossBattleCount);
        Assert.True(Shown("m_goBossTip"));
    }

    [Fact]
    public void NoBossBelowCarLevelFiveOrWhenStopped()
    {
        // At level 4 no boss comes; at level 5 StopCountDown turns the boss countdown off, so 250
        // more seconds still bring none.
        Start("{\"CarCurrentMaxLv\": 4}");
        Run("wait 250");
        Assert.False(PlayerController.InBossScene);
        ArchiveManager.CarCurrentMaxLv = 5;
        Data.StopCountDown();
        Assert.False(Data.IsStartBossBattleCountDown);
        Run("wait 250");
        Assert.Null(Boss);
    }

    [Fact]
    public void EditorKeysLoadEachBoss()
    {
        Start();
        // Alpha keys load a boss only with the editor flag on; Alpha3 loads boss Three in play
        // type Two.
        Run("key Alpha3");
        Assert.False(PlayerController.InBossScene);
        Run("editor on", "key Alpha3");
        Assert.True(PlayerController.InBossScene);
        Assert.Equal(PlayType.Two, PlayerController.CurrentPlayType);
        Assert.Equal(GameWinUIForm.BossType.Three, Data.CurrentBossType);
        Assert.NotNull(Boss);
    }

    [Fact]
    public void BulletsHurtTheBossOnlyWhileNoWeakSpotIsMarked()
    {
        Start();
        Run("editor on", "key Alpha1", "wait 0.1");
        // The bar starts full; each bullet takes 10 health unless the weak-spot tip is showing,
        // and up to 30 shots, 1.5 s apart, run until health is 20 or less, noting that both tip
        // states occurred.
        Assert.Equal(1f, Find("m_imgBar1").GetComponent<UnityEngine.UI.Image>().fillAmount);
        bool[] seen = new bool[2];
        for (int i = 0; i < 30 && Boss.m_currentHP > 20; i++)
        {
            bool tip = BossBattleUIForm.Current.m_goTip.activeSelf;
            float hp = Boss.m_currentHP;
            seen[tip ? 1 : 0] = true;
            Run("hit BossController PlayerWeapon_0_Bullet");
            Assert.Equal(tip ? hp : hp - 10, Boss.m_currentHP);
            Run("wait 1.5");
        }
        Assert.Equal(new[] { true, true }, seen);
        // After an untagged hit the bar still equals health over 100, which with the full bar at
        // the start means 100 full health.
        Run("hit BossController Untagged");
        Assert.Equal(Boss.m_currentHP / 100f, Find("m_imgBar1").GetComponent<UnityEngine.UI.Image>().fillAmount);
    }

    [Fact]
    public void KillingTheBossEndsTheBattleAndTheCountdownGoesOn()
    {
        Start("{\"CarCurrentMaxLv\": 5}");
        Data.StopExcuteUFO();
        // At level 5 with no form open, 241 s bring the boss scene, and ten head hits take its
        // health to 0.
        Run("wait 241");
        var boss = Boss;
        for (int i = 0; i < 10; i++) boss.OnHit(boss.m_goHead);
        Assert.Equal(0f, boss.m_currentHP);
        Assert.True(Data.SuccessKillBoss);
        Assert.False(Data.ExcuteBossBattle);
        Assert.False(Data.BeginEnterBossBattleScene);
        Assert.False(PlayerController.InBossScene);
        // A kill clears the battle flags at once, but the boss object is only gone after a short
        // wait; the countdown then starts again and brings the next boss within 251 s.
        Assert.NotNull(Boss);
        Run("wait 0.1");
        Assert.Null(Boss);
        Run("wait 251");
        Assert.True(PlayerController.InBossScene);
    }

    [Fact]
    public void BossAttacksUntilThePlayerLoses()
    {
        Start();
        // The animator is taken while the boss still exists; 200 s later it has fired Attack, the
        // player has lost and the boss is gone without a kill.
        Run("editor on", "key Alpha2", "wait 10");
        var animator = Boss.GetComponent<UnityEngine.Animator>();
        Run("wait 200");
        Assert.Contains("Attack", animator.triggers);
        Assert.False(PlayerController.InBossScene);
        Assert.False(Data.SuccessKillBoss);
        Assert.Null(Boss);
    }
}
