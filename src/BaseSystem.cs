using System;
using System.Collections;
using System.Collections.Generic;
using GameMain;
using UnityEngine;

/// <summary>
/// The base: its level, its technologies' levels, the boosts' countdowns and the boss tables.
/// Upgrades come in as core events from the base view.
/// </summary>
public class BaseSystem : Singleton<BaseSystem>
{
    [Serializable]
    public class BaseSysData
    {
        public int BaseLevel;
        /// <summary>
        /// Cost of the upgrade to the next level, in units of CoinUnit.
        /// </summary>
        public double Consume;
        public int CoinUnit;
        /// <summary>
        /// Seconds the upgrade to the next level takes.
        /// </summary>
        public float UpgradeTime;
    }

    [Serializable]
    public class TipSetting
    {
        public int type;
        public string display;
    }

    [Serializable]
    public class EnemyBoss
    {
        public int id;
        public string name;
    }

    public const int MaxBaseLevel = 4;
    public const string BaseUpTimer = "base_up_time";

    public BaseSysData[] baseSysDatas = GameControl.LoadTable<BaseSysData>("Base");
    public TipSetting[] TipSettingList = GameControl.LoadTable<TipSetting>("Tips");
    public List<float> bossRefreshTime = new List<float>(GameControl.LoadTable<float>("BossRefreshTime"));
    public List<EnemyBoss> EnemyBosses = new List<EnemyBoss>(GameControl.LoadTable<EnemyBoss>("Bosses"));

    /// <summary>
    /// The levels of the three technologies, saved in PlayerPrefs.
    /// </summary>
    public int[] currentTechnologiesLevel = new int[3];

    public BaseSystem()
    {
        for (int i = 0; i < currentTechnologiesLevel.Length; i++)
        {
            currentTechnologiesLevel[i] = PlayerPrefs.GetInt("TechLv" + i, 0);
        }
        EventMgr.Ins.AddEventListener(CoreEventId.TechnologyLevelUp, OnTechnologyLevelUp);
        EventMgr.Ins.AddEventListener(CoreEventId.BaseUpgrade, OnBaseUpgrade);
    }

    /// <summary>
    /// 1 to 4, saved in PlayerPrefs.
    /// </summary>
    public int currentBaseLv
    {
        get { return PlayerPrefs.GetInt("BaseLv", 1); }
        private set { PlayerPrefs.SetInt("BaseLv", value); }
    }

    /// <summary>
    /// A technology goes up to 5 levels a base level.
    /// </summary>
    public int currentTechLevelLimit
    {
        get { return 5 * currentBaseLv; }
    }

    public BaseSysData baseSysData
    {
        get { return baseSysDatas[currentBaseLv - 1]; }
    }

    public void StartExcuteDoubleSpeedCountdown()
    {
        OtherFrameWorkDataComponent data = GameEntry.OtherData;
        data.StartCoroutine(Countdown(() => data.DoubleSpeedCountDownTime, time => data.DoubleSpeedCountDownTime = time, on =>
        {
            data.DoubleSpeed = on;
            data.DoubleSpeedTimeEnd = !on;
        }));
    }

    public void StartExcuteThreeIncomeCountdown()
    {
        OtherFrameWorkDataComponent data = GameEntry.OtherData;
        data.StartCoroutine(Countdown(() => data.DoubleIncomeCountDownTime, time => data.DoubleIncomeCountDownTime = time, on =>
        {
            data.ThreeIncome = on;
            data.DoubleIncomeTimeEnd = !on;
            MainUIForm.Current?.UpdateIncomeInfo();
        }));
    }

    /// <summary>
    /// Turns the boost on, counts its time down a frame at a time, and turns it off at 0.
    /// </summary>
    IEnumerator Countdown(Func<float> time, Action<float> setTime, Action<bool> turn)
    {
        turn(true);
        while (time() > 0f)
        {
            yield return 0;
            setTime(Math.Max(time() - Time.deltaTime, 0f));
        }
        turn(false);
    }

    /// <summary>
    /// Raises the technology when it is below the limit and the coins cover its next level.
    /// </summary>
    void OnTechnologyLevelUp(CoreEvent coreEvent)
    {
        TechnologyType type = (TechnologyType)coreEvent.Args[0];
        int index = (int)type - 1;
        if (currentTechnologiesLevel[index] >= currentTechLevelLimit)
        {
            return;
        }
        TechnologyData next = TechnologySystem.Instance.NextTechnologySets[type].techNodeData;
        double consume = next.Consume;
        if ((OtherFrameWorkDataComponent.BaseUpgradeAdmobType & (BaseUpgradeAdmob)(1 << index)) != 0)
        {
            consume *= 0.5f;
        }
        string cost = Unit2String.UnitToString(consume, Unit2String.UType(next.IncomeUnit));
        if (!GameEntry.OtherData.CompareCoin(cost))
        {
            return;
        }
        ArchiveManager.Coin = CalculatorUtil.Addition(ArchiveManager.Coin, "-" + cost);
        PlayerPrefs.SetInt("TechLv" + index, ++currentTechnologiesLevel[index]);
        TechnologySystem.Instance.UpdateNextLevelTechnologySysConfiguration();
        BaseViewUIForm.Current?.ShowUpgradeEffect(index);
        BaseViewUIForm.Current?.DelayPlaySound();
    }

    /// <summary>
    /// Takes the cost and starts the upgrade timer when the coins cover it.
    /// </summary>
    void OnBaseUpgrade(CoreEvent coreEvent)
    {
        if (currentBaseLv >= MaxBaseLevel || TimerCtrl.Instance.GetTimer(BaseUpTimer) > 0f)
        {
            return;
        }
        string cost = Unit2String.UnitToString(baseSysData.Consume, Unit2String.UType(baseSysData.CoinUnit));
        if (!GameEntry.OtherData.CompareCoin(cost))
        {
            return;
        }
        ArchiveManager.Coin = CalculatorUtil.Addition(ArchiveManager.Coin, "-" + cost);
        MainUIForm.Current?.UpdateMoney();
        GameEntry.OtherData.TotalBaseUpgradeTime = baseSysData.UpgradeTime;
        StartBaseUpgradeTimer(baseSysData.UpgradeTime);
    }

    /// <summary>
    /// Runs on an upgrade that was under way when the game last stopped; its cost was taken then.
    /// </summary>
    public void ResumeBaseUpgrade()
    {
        if (GameEntry.OtherData.CurrentBaseUpgradeTime > 0f)
        {
            StartBaseUpgradeTimer(GameEntry.OtherData.CurrentBaseUpgradeTime);
        }
    }

    void StartBaseUpgradeTimer(float seconds)
    {
        TimerCtrl.Instance.AddTimer(BaseUpTimer, seconds);
        GameEntry.OtherData.StartCoroutine(BaseUpgrading());
    }

    /// <summary>
    /// Shows the countdown on the base view while the timer runs, then raises the base level.
    /// </summary>
    IEnumerator BaseUpgrading()
    {
        OtherFrameWorkDataComponent data = GameEntry.OtherData;
        while ((data.CurrentBaseUpgradeTime = TimerCtrl.Instance.GetTimer(BaseUpTimer)) > 0f)
        {
            // After a restart the base view is made only when it is first opened.
            BaseViewUIForm view = BaseViewUIForm.Current;
            if (view != null)
            {
                view.countDowm.gameObject.SetActive(true);
                view.bar.localScale = new Vector3(1f - data.CurrentBaseUpgradeTime / data.TotalBaseUpgradeTime, 1f, 1f);
                view.countDowmText.text = data.GetHMSTime(data.CurrentBaseUpgradeTime);
            }
            yield return 0;
        }
        BaseViewUIForm.Current?.countDowm.gameObject.SetActive(false);
        currentBaseLv++;
        EventMgr.Ins.DispatchCoreEvent(CoreEventId.BaseUpgradeComplete, new object[] { currentBaseLv });
    }
}
