/*
 * Checks the saucer event: when its button appears, what blocks it, tapping it to reveal a reward,
 * and paying for or collecting each reward with diamonds, coins or an ad, along with the income
 * and speed boosts it gives. Reveal opens the saucer form directly and waits seven seconds so the
 * reward is shown before any button is clicked. Setting random afterwards picks which reward the
 * click pays.
 */
using SUIFW;
using UnityEngine;
using Xunit;

public class SaucerTests : GameTest
{
    [Fact]
    public void SaucerComesAfterUnblockedPlayAndClosesThePanels()
    {
        Start("{\"CarCurrentMaxLv\": 8}");
        // While the guide runs no saucer comes; unlike the boss, an open GetUIForm does not hold
        // it back, as 301 s bring the button and close that form; it leaves after 20 s, and
        // StopExcuteUFO keeps it away.
        Data.StopCountDown();
        GuideManager.instance.IsGuiding = true;
        Run("wait 301");
        Assert.False(Shown("m_btnUFO"));
        GuideManager.instance.IsGuiding = false;
        UIManager.GetInstance().ShowUIForms(nameof(GetUIForm));
        Run("wait 301");
        Assert.True(Shown("m_btnUFO"));
        Assert.True(UFOEnter.Instance.ExcuteUFOEnterCD);
        Assert.False(Shown(nameof(GetUIForm)));
        Run("wait 20");
        Assert.False(Shown("m_btnUFO"));
        Data.StopExcuteUFO();
        Run("wait 301");
        Assert.False(Shown("m_btnUFO"));
    }

    [Fact]
    public void SaucerWaitsBelowCarLevelEight()
    {
        // Car level 7 is below the saucer gate, while level 8 passes it.
        Start("{\"CarCurrentMaxLv\": 7}");
        Data.StopCountDown();
        Run("wait 301");
        Assert.False(Shown("m_btnUFO"));
    }

    [Fact]
    public void TappingTheSaucerRevealsAReward()
    {
        Start("{\"CarCurrentMaxLv\": 12}");
        // With the countdown started by hand the button is clickable at once; clicking pauses the
        // saucer timer, and the reward panel shows between 6 and 7 s later with a random reward
        // drawn.
        UFOEnter.Instance.StartCountDown(20);
        Run("click m_btnUFO");
        Assert.False(Shown("m_btnUFO"));
        Assert.True(Data.PauseUFOCD);
        Run("wait 6");
        Assert.False(Shown("m_goGetRewardPanel"));
        Run("wait 1");
        Assert.True(Shown("m_goGetRewardPanel"));
        Assert.False(Shown("m_goBottomMask"));
        Assert.True(UFOUIForm.m_random.HasValue);
        Run("click m_btnClose");
        Assert.False(Shown(nameof(UFOUIForm)));
        Assert.False(Data.PauseUFOCD);
    }

    static void Reveal(bool random)
    {
        UFOUIForm.OpenThisUIForm();
        UFOUIForm.Instance.InitData(random);
        Run("wait 7");
    }

    [Fact]
    public void DiamondsBuyTheCarReward()
    {
        Start("{\"CarCurrentMaxLv\": 12, \"Diamonds\": 5}");
        Reveal(false);
        // Without random, car level 12 is offered the level 8 car for 3 diamonds, so 5 leave 2.
        Assert.Equal("LV:8", Text("m_txtCarLv"));
        Assert.Equal("8", UFOUIForm.Instance.m_imageCar.sprite.name);
        Run("click m_btnDiamond");
        Assert.Equal(2, ArchiveManager.Diamonds);
        Assert.Equal("8", ArchiveManager.Cars);
        Assert.False(Shown(nameof(UFOUIForm)));
    }

    [Fact]
    public void TooFewDiamondsBuyNothingAndMarkNoEffect()
    {
        Start("{\"CarCurrentMaxLv\": 8, \"Diamonds\": 2}");
        Reveal(true);
        // Reward 2 is the speed boost for 3 diamonds: with 2 nothing happens and the form stays
        // open, and with 3 a 120 s double speed starts with its effect.
        UFOUIForm.Instance.random = 2;
        Run("click m_btnDiamond");
        Assert.True(Shown(nameof(UFOUIForm)));
        Assert.False(UFOUIForm.Instance.m_showSpeed);
        Assert.False(Data.DoubleSpeed);
        ArchiveManager.Diamonds = 3;
        Run("click m_btnDiamond");
        Assert.True(Data.DoubleSpeed);
        Assert.Equal(120f, Data.DoubleSpeedCountDownTime, 0);
        Assert.NotNull(Find("SpeedEffectAnimation(Clone)"));
    }

    [Theory]
    [InlineData(0, "43920000")]
    [InlineData(1, "915000")]
    public void CoinRewardsPayHoursOrMinutesOfIncome(int reward, string coins)
    {
        Start("{\"CarCurrentMaxLv\": 8}");
        Reveal(true);
        // At car level 8 (3050/s), reward 0 pays 4 h of income, 3050 × 14400 = 43920000, and
        // reward 1 pays 5 min, 3050 × 300 = 915000.
        UFOUIForm.Instance.random = reward;
        Run("click m_btnFreeGetAdmob");
        Assert.Equal(coins, ArchiveManager.Coin);
        Assert.True(Shown("m_goCoin"));
        Run("wait 2");
        Assert.False(Shown("m_goCoin"));
    }

    [Fact]
    public void AdButtonGivesTheRewardOnceInTheEditor()
    {
        Start("{\"CarCurrentMaxLv\": 8}");
        Reveal(true);
        UFOUIForm.Instance.random = 4;
        // In the editor the ad button pays at once and no ad is shown: reward 4 gives 15 diamonds.
        Run("editor on", "click m_btnFreeGetAdmob");
        Assert.Equal(15, ArchiveManager.Diamonds);
        Assert.Empty(Ads.AdNetwork.Google.Shown);
        Assert.True(Shown("m_goDiamond"));
    }

    [Fact]
    public void IncomeBoostTriplesRevUntilItsTimeRunsOut()
    {
        Start("{\"CarCurrentMaxLv\": 8}");
        // Boost times add up, 10 + 5 = 15 s, yet count as one income prop; triple income makes rev
        // 9150 = 3 × 3050 and ends just after 15 s.
        Data.AddX3IncomeCountDownTime(10);
        Data.AddX3IncomeCountDownTime(5);
        Assert.Equal(15f, Data.DoubleIncomeTotalCountDownTime);
        Assert.True(Data.ThreeIncome);
        Assert.Equal("9150", MainUIForm.Current.rev);
        Assert.Equal(1, Data.IncomePropCount);
        Run("wait 14");
        Assert.True(Data.ThreeIncome);
        Run("wait 1.1");
        Assert.False(Data.ThreeIncome);
        Assert.True(Data.DoubleIncomeTimeEnd);
        Assert.Equal("3050", MainUIForm.Current.rev);
    }

    [Fact]
    public void SpeedBoostRunsItsTimeAndTurntableTimeWaitsUntilStarted()
    {
        Start();
        // The speed boost ends after 10 s; StartCountDown(5, false) sets the time without running
        // it, and StartCountDown(0, true) runs it down to 0 within 5.1 s.
        Data.AddX2SpeedCountDownTime(10);
        Assert.True(Data.DoubleSpeed);
        Assert.False(Data.DoubleSpeedTimeEnd);
        Assert.Equal(1, Data.SpeedPropCount);
        Run("wait 10.1");
        Assert.False(Data.DoubleSpeed);
        Data.StartCountDown(5, false);
        Run("wait 1");
        Assert.Equal(5f, Data.DoubleSpeedCountDownTime);
        Data.StartCountDown(0, true);
        Run("wait 5.1");
        Assert.Equal(0f, Data.DoubleSpeedCountDownTime);
    }
}
