/*
 * Checks the economy helpers on the data component and static utilities: feature gates by car or
 * base level, coin comparison on strings, time and unit formatting, income from the top car and
 * technologies, asset lookup and caching, path helpers, saved settings, daily analytics counters
 * and language lookup. Most tests start the game first because the helpers hang off
 * GameEntry.OtherData; UnitFormsAndSums calls only static helpers and starts nothing.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class EconomyTests : GameTest
{
    [Fact]
    public void FeatureGatesCompareTheirRowWithCarOrBaseLevel()
    {
        // At car level 6 the interstitial and science gates are open but the saucer and super
        // mines are not; super mines open once BaseLv in PlayerPrefs is 2, read at the time of the
        // call.
        Start("{\"CarCurrentMaxLv\": 6}");
        Assert.True(UnlockManager.Interstitial());
        Assert.False(UnlockManager.UFO());
        Assert.False(UnlockManager.SuperMines());
        Assert.True(UnlockManager.Science());
        PlayerPrefs.SetInt("BaseLv", 2);
        Assert.True(UnlockManager.SuperMines());
    }

    [Fact]
    public void CoinsCompareByLengthThenDigit()
    {
        // With 500 coins held, an empty string and 99 pass, -1 fails, 1000 fails on length, 500
        // passes and 501 fails on the last digit; the two-argument form gives true for 129 against
        // 130.
        Start("{\"Coin\": \"500\"}");
        Assert.True(Data.CompareCoin(""));
        Assert.False(Data.CompareCoin("-1"));
        Assert.True(Data.CompareCoin("99"));
        Assert.False(Data.CompareCoin("1000"));
        Assert.True(Data.CompareCoin("500"));
        Assert.False(Data.CompareCoin("501"));
        Assert.True(Data.CompareCoin("129", "130"));
    }

    [Fact]
    public void TimeTextCutsWholeUnits()
    {
        Start();
        // Seconds are cut, not rounded: 3725.9 s is 1 h 2 min 5 s and 59.9 s reads 00:00:59.
        Assert.Equal("01:02:05", Data.GetHMSTime(3725.9f));
        Assert.Equal("00:02:00", Data.GetHMSTime(120f));
        Assert.Equal("00:00:59", Data.GetHMSTime(59.9f));
    }

    [Fact]
    public void IncomeComesFromTheTopCarAndTheProductTechnology()
    {
        // Car level 8 earns 3050 per second, 183000 over 60 s; these technology levels give ratio
        // 1.2 (next 1.3), so the shown income is 3050 × 1.2 = 3660, or 3.66K/s.
        Start("{\"CarCurrentMaxLv\": 8, \"TechLv0\": 2, \"TechLv2\": 1}");
        Assert.Equal("3050", Data.GetMaxCarIncome());
        Assert.Equal("183000", Data.GetMaxCarIncome(60));
        double ratio = 0, next = 0;
        Data.GetIncomeInfo(ref ratio, ref next);
        Assert.Equal((1.2, 1.3), (ratio, next));
        Assert.Equal(0.25, Data.CurrentSuperMineIncomeCount);
        Assert.Equal("3660", MainUIForm.Current.rev);
        Assert.Equal("3.66K/s", Text("m_txtIncome"));
    }

    [Fact]
    public void AssetsAreFoundInTheirFolderAndCached()
    {
        Start();
        // Bare names find assets in their folder; a second read returns the same cached object, a
        // miss gives null, and a name that already holds a value keeps the first one.
        var texture = Data["ui_shop_button_blue"];
        Assert.IsType<Texture2D>(texture);
        Assert.Same(texture, Data["ui_shop_button_blue"]);
        Assert.IsType<GameObject>(Data["airship_001"]);
        Assert.Null(Data["nothing"]);
        Data["nothing"] = "set";
        Data["nothing"] = "again";
        Assert.Equal("set", Data["nothing"]);
        Assert.NotNull(Data.ChineseSimplifiedFont);
        Assert.NotNull(Data.ChineseTraditionalFont);
        // GetSpriteFromAsset wraps a texture in a sprite and casts its argument, so a GameObject
        // throws InvalidCastException.
        var sprite = Data.GetSpriteFromAsset(texture);
        Assert.Same(texture, sprite.texture);
        Assert.Null(Data.GetSpriteFromTexture2D(null));
        Assert.Throws<InvalidCastException>(() => Data.GetSpriteFromAsset(Data["airship_001"]));
    }

    [Fact]
    public void PathHelpersSplitAtTheLastSeparatorAndDot()
    {
        Start();
        // Both / and \ count as separators and only the last dot splits off the suffix; a dot in a
        // folder name is ignored, and a name with no dot has a null suffix.
        Assert.Equal("coin.png", Data.GetAssetFromPath("UI/Icons\\coin.png"));
        Assert.Equal("a.b", Data.RemoveAssetSuffix("a.b.png"));
        Assert.Equal("png", Data.GetAssetSuffix("dir.x/a.b.png"));
        Assert.Null(Data.GetAssetSuffix("dir.x/a"));
        Assert.Equal("a.b", Data.GetOnlyAssetsName("dir/a.b.png"));
    }

    [Fact]
    public void SettingsSurviveAQuitAndRestart()
    {
        Start();
        // quit saves the settings to the save file, and Start reads that file back, so each value
        // must survive the round trip.
        Data.IsFinishedGuide = true;
        Data.TotalBaseUpgradeTime = 12.5f;
        Data.VersionListLength = "99";
        Program.Run("quit");
        Start(System.IO.File.ReadAllText(saveFile));
        Assert.True(Data.IsFinishedGuide);
        Assert.Equal(12.5f, Data.TotalBaseUpgradeTime);
        Assert.Equal("99", Data.VersionListLength);
        Assert.Equal("-1196114405", Data.VersionListHashCode);
    }

    [Fact]
    public void DailyCountersReportOnlyARise()
    {
        Start();
        // Each counter reports to AppsFlyer only when its value rises: dropping speed back to 0
        // and setting super miner to 1 again add no events, so four events remain.
        Data.SpeedPropCount++;
        Data.IncomePropCount = 2;
        Data.BossBattleCount = 1;
        Data.SuperMinerCount = 1;
        Data.SpeedPropCount = 0;
        Data.SuperMinerCount = 1;
        Assert.Equal(new[] { "speed props:1", "time props:2", "challenge the boss:1", "mine:1" },
            AppsFlyerSDK.AppsFlyer.Events.Select(e => e.Key + ":" + e.Value));
        Assert.Equal(0, Data.SpeedPropCount);
    }

    [Fact]
    public void TextsFollowTheLanguageTable()
    {
        Start();
        // In the default language the key comes back unchanged; in Simplified Chinese the table's
        // row is used, and a key with no row is returned as given.
        const string key = "Congratulations on getting {0} diamonds";
        Assert.Equal(key, CustomParseLanguage.GetLanguage(key));
        Data.m_language = TestLanguageType.ChineseSimplified;
        Assert.Equal("恭喜获得{0}钻石", CustomParseLanguage.GetLanguage(key));
        Assert.Equal("no row", CustomParseLanguage.GetLanguage("no row"));
    }

    [Fact]
    public void UnitFormsAndSums()
    {
        // 1.5 in UType(2) reads 1500000, so that unit stands for a million.
        Assert.Equal("1500000", Unit2String.UnitToString(1.5, Unit2String.UType(2)));
        // Units keep two decimals, or only the whole part when the second argument is false;
        // values under a thousand keep no unit, and the letter units step by a thousand, as 12.345
        // × 10^15 reads 12.34aa and 10^18 reads 1.00ab.
        Assert.Equal("1.23M", Unit2String.StringToUnit("1234567"));
        Assert.Equal("1M", Unit2String.StringToUnit("1234567", false));
        Assert.Equal("999", Unit2String.StringToUnit("999"));
        Assert.Equal("12.34aa", Unit2String.StringToUnit("12345" + new string('0', 12)));
        Assert.Equal("1.00ab", Unit2String.StringToUnit("1" + new string('0', 18)));
        // Addition works digit by digit on strings, so a carry past the range of ulong still comes
        // out right.
        Assert.Equal("100000000000000000001", CalculatorUtil.Addition("99999999999999999999", "2"));
    }
}
