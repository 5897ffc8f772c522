/*
 * A single Unity component that holds shared game state, most of it persisted through PlayerPrefs,
 * and runs the coroutines that time boss battles, UFO arrivals, interstitial ad eligibility and
 * the X2 speed boost. Assets are resolved through a string indexer that caches Resources.Load
 * results across a fixed list of folders, and helper methods split asset paths and turn textures
 * into sprites. The boss, UFO and ad coroutines are started and stopped by name through public
 * Start and Stop methods, and each runs frame by frame while a shared set of guards (guide state,
 * car level, boss scene, open UI, focus and pause) can hold it back. The boss countdown and the
 * appraisal prompt close open forms through CloseAllUIForm before they act, and the UFO timer does
 * so when another form is showing. The appraisal flow runs from a ten-minute delay started in
 * Update to TryOpenInterstitialAdmob, and daily counters key their PlayerPrefs entries by today's
 * date so they start from zero each day.
 */
using GameFramework.Event;
using GameMain;
using Main;
using System.Collections;
using System.Collections.Generic;
using System.Numerics;
using UnityEngine;
using static GameMain.GameWinUIForm;
using Vector2 = UnityEngine.Vector2;

namespace GameMain
{
    /// <summary>
    /// 其他通用框架里的资源文件加载 UI动画播放 游戏循环控制等
    /// </summary>
    public class OtherFrameWorkDataComponent : UnityGameFramework.Runtime.GameFrameworkComponent
    {
        /// <summary>
        /// 当前游戏语种
        /// </summary>
        public TestLanguageType m_language;

        /// <summary>
        /// 进入Boss战场景剩余时长
        /// </summary>
        [Header("进入Boss战场景剩余CD时间")]
        public float BossBattleSceneCountTime = 0f;

        /// <summary>
        /// 是否触发UI插页广告的CD
        /// </summary>
        public bool TriggerUIAdmobCD { get; set; } = false;

        /// <summary>
        /// 默认资源路径
        /// </summary>
        public string[] AssetsPaths = { "Entities", "UIForms", "Textures", "Shaders", "Materials", "Configs", "Musics", "Sounds", "Effects", "Fonts" };

        /// <summary>
        /// 触发UI插页广告CD时间
        /// </summary>
        [Header("触发UI插页广告CD时间")]
        public float TrigerUIInterstitialAdmobCDTime = 300f;

        /// <summary>
        /// 触发UI插页广告CD剩余时间
        /// </summary>
        [Header("触发UI插页广告CD剩余时间")]
        public float CurrentTrigerUIInterstitialAdmobCDTime = 3f;

        /// <summary>
        /// UI插页广告概率
        /// </summary>
        public float UIInterstitialAdmobChance = 0.05f;

        /// <summary>
        /// 进入BossBattle游戏
        /// </summary>
        public bool ReplayBossBattle = false;

        /// <summary>
        /// 开始进入Boss战场景
        /// </summary>
        public bool BeginEnterBossBattleScene = false;

        /// <summary>
        /// 是否开启自定义语言，默认开启简体中文，如果是繁体中文则会关闭字体适配和语言适配
        /// </summary>
        public static bool EnableCustomLanguage = false;


        /// <summary>
        /// Screen width in pixels, captured once in Awake; it stays 0 until the component has
        /// woken.
        /// </summary>
        public static int Width = 0;

        /// <summary>
        /// Screen height in pixels, captured alongside Width in Awake.
        /// </summary>
        public static int Height = 0;

        /// <summary>
        /// Boss战胜利后获得Boss身上的收益亿数量
        /// </summary>
        public int BossBattleIncomeCount = 1;

        /// <summary>
        /// 当前的收益数量
        /// </summary>
        public float CurrentIncomeCount = 1;

        /// <summary>
        /// Cache behind ChineseSimplifiedFont, filled on the first successful lookup through the
        /// asset indexer.
        /// </summary>
        Font m_chineseSimplifiedFont;

        /// <summary>
        /// Cache behind ChineseTraditionalFont, filled the same way as the simplified font.
        /// </summary>
        Font m_chineseTraditionalFont;

        /// <summary>
        /// 转盘按钮的锁定
        /// </summary>
        public bool m_turntableLock = false;

        /// <summary>
        /// 时长为TimeProp按钮的锁定
        /// </summary>
        public bool m_timePropLock= false;

        /// <summary>
        /// 升级界面的Admob
        /// </summary>
        public static BaseUpgradeAdmob BaseUpgradeAdmobType = BaseUpgradeAdmob.None;

        /// <summary>
        /// 当前点击的Admob类型和UI界面的ShowAD类型一致
        /// </summary>
        public static BaseUpgradeAdmob CurrentClickedAdmobType = BaseUpgradeAdmob.None;

        /// <summary>
        /// 超级矿场金币增益数量
        /// </summary>
        public int SuperMineDiamondIncomeCount = 0;

        /// <summary>
        /// 当前商店里的刷新D时间
        /// </summary>
        public Dictionary<int, float> ShopFreeCDDict = new Dictionary<int, float>();

        /// <summary>
        /// 当前商店里的刷新D时间
        /// </summary>
        public Dictionary<int, float> ShopDiscountCDDict = new Dictionary<int, float>();

        /// <summary>
        /// 已加载的资源
        /// </summary>
        public Dictionary<string, object> TotalResourcesDict = new Dictionary<string, object>();

        public Dictionary<string, object> ConfigDict = new Dictionary<string, object>();

        public Dictionary<string, object> UIFormsDict = new Dictionary<string, object>();

        public Dictionary<string, object> EntitiesDict = new Dictionary<string, object>();

        public Dictionary<string, object> ShaderDict = new Dictionary<string, object>();

        public Dictionary<string, object> UISpriteDict = new Dictionary<string, object>();

        /// <summary>
        /// UFO免费产生的时间
        /// </summary>
        private float UFOCDTime=> Random.Range(180f, 300f);

        /// <summary>
        /// UFO免费产生的时间
        /// </summary>
        public float m_ufoCD;

        /// <summary>
        /// bool类型的开启UFO进入
        /// </summary>
        public bool IsStartExcuteUFO = false;

        /// <summary>
        /// 当前几号Boss战
        /// </summary>
        public int CurrentBoss { get; private set; }

        /// <summary>
        /// 是否开始进入Boss战计时器
        /// </summary>
        public bool IsStartBossBattleCountDown { get; private set; }

        /// <summary>
        /// X2转盘持续时间结束
        /// </summary>
        public bool DoubleSpeedTimeEnd { get; set; } = true;

        /// <summary>
        /// X3转盘持续时间结束
        /// </summary>
        public bool DoubleIncomeTimeEnd { get; set; } = true;

        /// <summary>
        /// 新手引导是否完成的标志位
        /// </summary>
        public bool  是否完成新手引导 = false;
        

        /// <summary>
        /// 是否已经完成新手引导
        /// </summary>
        public bool IsFinishedGuide
        {
            // Stored as 1 or 0 under its own PlayerPrefs key so the flag survives restarts; the
            // getter treats a missing key as 0, meaning not finished.
            set
            {
                PlayerPrefs.SetInt("IsFinishedGuide", value ? 1 : 0);
            }
            get
            {
                return PlayerPrefs.GetInt("IsFinishedGuide", 0) == 1;
            }
        }

        /// <summary>
        /// 是否打开了商店评分
        /// </summary>
        public bool HasStoreAppraise
        {
            // Same 1 or 0 encoding as IsFinishedGuide; while this reads false and the guide is
            // finished, Update schedules the appraisal delay.
            set
            {
                PlayerPrefs.SetInt("HasStoreAppraise", value ? 1 : 0);
            }
            get
            {
                return PlayerPrefs.GetInt("HasStoreAppraise", 0) == 1;
            }
        }

        /// <summary>
        /// 将要打开商店评分界面，进了BOSS战该值会一直为True直到打开为止
        /// </summary>
        public bool m_willGoToAppraise = false;

        /// <summary>
        /// 是否开启打开了评分
        /// </summary>
        public bool m_enableAppraise = false;

        /// <summary>
        /// 当前升级时间
        /// </summary>
        public float CurrentBaseUpgradeTime
        {
            // The value is a raw float under the key "CurretBaseUpgradeTime", so any other reader
            // must use that exact string; it reads 0 when never written.
            set
            {
                PlayerPrefs.SetFloat("CurretBaseUpgradeTime", value);
            }
            get
            {
                return PlayerPrefs.GetFloat("CurretBaseUpgradeTime", 0f);
            }
        }

        /// <summary>
        /// 总升级时间
        /// </summary>
        public float TotalBaseUpgradeTime
        {
            // Defaults to 0 when nothing has been stored, like CurrentBaseUpgradeTime.
            set
            {
                PlayerPrefs.SetFloat("TotalBaseUpgradeTime", value);
            }
            get
            {
                return PlayerPrefs.GetFloat("TotalBaseUpgradeTime", 0f);
            }
        }

        /// <summary>
        /// 一开始是否点击了着陆按钮
        /// </summary>
        public bool IsClickedLandingButton
        {
            set
            {
                // Written as 1 or 0; the getter counts only an exact 1 as true.
                if (value)
                {
                    PlayerPrefs.SetInt("IsClickedLandingButton", 1);
                }
                else
                {
                    PlayerPrefs.SetInt("IsClickedLandingButton", 0);
                }
            }
            get
            {
                return PlayerPrefs.GetInt("IsClickedLandingButton", 0) == 1;
            }
        }

        /// <summary>
        /// 速度道具的数量
        /// </summary>
        public int SpeedPropCount
        {
            set
            {
                // The key is today's date text plus the counter name, so each calendar day reads a
                // fresh count starting at 0; DateTime.Today.ToString follows the current culture,
                // so the key text depends on it. An analytics event is sent only when the new
                // value is higher than the stored one, e.g. going from 2 to 3 reports "3", while
                // setting it back to 0 sends nothing.
                if (value > PlayerPrefs.GetInt(System.DateTime.Today.ToString() + "SpeedPropCount", 0))
                {
                    GameEntry.MyAppsFlyer.AddEvent("speed props", value.ToString());
                }
                PlayerPrefs.SetInt(System.DateTime.Today.ToString() + "SpeedPropCount", value);
            }
            get
            {
                return PlayerPrefs.GetInt(System.DateTime.Today.ToString() + "SpeedPropCount", 0);
            }
        }

        /// <summary>
        /// 收益道具的数量
        /// </summary>
        public int IncomePropCount
        {
            set
            {
                // Same per-day keying and increase-only event as SpeedPropCount, under its own key
                // and event name.
                if (value > PlayerPrefs.GetInt(System.DateTime.Today.ToString() + "IncomePropCount", 0))
                {
                    GameEntry.MyAppsFlyer.AddEvent("time props", value.ToString());
                }
                PlayerPrefs.SetInt(System.DateTime.Today.ToString() + "IncomePropCount", value);
            }
            get
            {
                return PlayerPrefs.GetInt(System.DateTime.Today.ToString() + "IncomePropCount", 0);
            }
        }

        /// <summary>
        /// 挑战Boss的次数
        /// </summary>
        public int BossBattleCount
        {
            set
            {
                // Same per-day keying as SpeedPropCount; an increase also writes the new daily
                // boss count to the log.
                if (value > PlayerPrefs.GetInt(System.DateTime.Today.ToString() + "BossBattleCount", 0))
                {
                    GameEntry.MyAppsFlyer.AddEvent("challenge the boss", value.ToString());
                    Debug.Log(string.Format("今日挑战Boss：{0}", value));
                }
                PlayerPrefs.SetInt(System.DateTime.Today.ToString() + "BossBattleCount", value);
            }
            get
            {
                return PlayerPrefs.GetInt(System.DateTime.Today.ToString() + "BossBattleCount", 0);
            }
        }

        /// <summary>
        /// 进入超级矿场的次数
        /// </summary>
        public int SuperMinerCount
        {
            set
            {
                // Same per-day keying as SpeedPropCount; an increase also logs the new daily super
                // mine count.
                if (value > PlayerPrefs.GetInt(System.DateTime.Today.ToString() + "SuperMinerCount", 0))
                {
                    GameEntry.MyAppsFlyer.AddEvent("mine", value.ToString());
                    Debug.Log(string.Format("今日进入超级矿场：{0}", value));
                }
                PlayerPrefs.SetInt(System.DateTime.Today.ToString() + "SuperMinerCount", value);
            }
            get
            {
                return PlayerPrefs.GetInt(System.DateTime.Today.ToString() + "SuperMinerCount", 0);
            }
        }


        /// <summary>
        /// 使用转盘新手引导
        /// </summary>
        public bool FinishedTurnTableGuide
        {
            set
            {
                if (value)
                {
                    // Stored as 1 or 0; a missing key reads as false.
                    PlayerPrefs.SetInt("FinishedTurnTableGuide", 1);
                }
                else
                {
                    PlayerPrefs.SetInt("FinishedTurnTableGuide", 0);
                }
            }
            get
            {
                return PlayerPrefs.GetInt("FinishedTurnTableGuide", 0) == 1;
            }
        }

        /// <summary>
        /// Each of these four strings is persisted in PlayerPrefs and falls back to a fixed
        /// built-in default when its key has never been written.
        /// </summary>
        public string VersionListLength
        {
            set
            {
                PlayerPrefs.SetString("VersionListLength", value);
            }
            get
            {
                return PlayerPrefs.GetString("VersionListLength", "3585");
            }
        }

        public string VersionListHashCode
        {
            set
            {
                PlayerPrefs.SetString("VersionListHashCode", value);
            }
            get
            {
                return PlayerPrefs.GetString("VersionListHashCode", "-1196114405");
            }
        }

        public string VersionListZipLength
        {
            set
            {
                PlayerPrefs.SetString("VersionListZipLength", value);
            }
            get
            {
                return PlayerPrefs.GetString("VersionListZipLength", "1845");
            }
        }

        public string VersionListZipHashCode
        {
            set
            {
                PlayerPrefs.SetString("VersionListZipHashCode", value);
            }
            get
            {
                return PlayerPrefs.GetString("VersionListZipHashCode", "2110987347");
            }
        }

        /// <summary>
        ///     每日免费5钻石
        /// </summary>
        public bool GetDiamondToday
        {
            set
            {
                // The key is only today's date text, so the claim flag reads false again on each
                // new day.
                PlayerPrefs.SetInt(System.DateTime.Today.ToString(), value ? 1 : 0);
            }
            get
            {
                return (PlayerPrefs.GetInt(System.DateTime.Today.ToString(), 0) == 1);
            }
        }

        /// <summary>
        /// 简体中文字体
        /// </summary>
        public Font ChineseSimplifiedFont
        {
            get
            {
                // Lazy load: while the cache is null the indexer is consulted again, so a font
                // that cannot be found is retried on each access rather than remembered as
                // missing.
                if (m_chineseSimplifiedFont == null)
                {
                    m_chineseSimplifiedFont = this["fzzyjw"] as Font;
                }
                return m_chineseSimplifiedFont;
            }
        }

        /// <summary>
        /// 繁体中文字体
        /// </summary>
        public Font ChineseTraditionalFont
        {
            get
            {
                if (m_chineseTraditionalFont == null)
                {
                    // Same lazy lookup as the simplified font, under a different asset name.
                    m_chineseTraditionalFont = this["fzzyfw"] as Font;
                }
                return m_chineseTraditionalFont;
            }
        }

        private void OnEnable()
        {
            // Logs today's date text, the same string that prefixes the daily PlayerPrefs keys.
            Debug.Log("时间：" + System.DateTime.Today.ToString());

        }

        /// <summary>
        /// 胜利、技能树、附近的UI统称为其他UI界面
        /// </summary>
        public bool OtherUIIsOpen
        {
            get
            {
                // Checks a fixed list of forms in order and returns true at the first one showing;
                // each check tests for a null instance first, so a form that was never opened
                // counts as closed. The result form is judged by its inner panel rather than its
                // own object, and NewCarUIForm and AppraisUIForm use isActiveAndEnabled, which
                // also requires the component to be enabled.
                if(SuperMineResultUIForm.Instance!=null&& SuperMineResultUIForm.Instance.m_tfPanel.gameObject.activeSelf)
                {
                    return true;
                }

                if (GetUIForm.Current!=null && GetUIForm.Current.gameObject.activeSelf)
                {
                    return true;
                }

                if (Get1UIForm.Current != null && Get1UIForm.Current.gameObject.activeSelf)
                {
                    return true;
                }

                if (UpCarUIForm.Current != null && UpCarUIForm.Current.gameObject.activeSelf)
                {
                    return true;
                }

                if (TurntableUIForm.Current != null && TurntableUIForm.Current.gameObject.activeSelf)
                {
                return true;
                }


                if (NewCarUIForm.Current != null && NewCarUIForm.Current.isActiveAndEnabled)
                {
                    return true;
                }

                if (UFOUIForm.Instance!=null && UFOUIForm.Instance.gameObject.activeSelf )
                {
                    return true;
                }


                if (AppraisUIForm.Instance != null && AppraisUIForm.Instance.isActiveAndEnabled)
                {
                    return true;
                }

                return false;
            }
        }

        private void Test()
        {
        }


        /// <summary>
        /// While true, ExcuteUFO holds its countdown without decrementing m_ufoCD.
        /// </summary>
        public bool PauseUFOCD { get; set; } = false;

        /// <summary>
        /// 获取时间提示次数
        /// </summary>
        public int TimePropShowTipCount
        {
            set
            {
                PlayerPrefs.SetInt("TimePropShowTipCount", value);
            }
            get
            {
                //时间提示次数
                return PlayerPrefs.GetInt("TimePropShowTipCount", 0);
            }
        }

        /// <summary>
        /// 获取时间提示次数
        /// </summary>
        public int IsShowTimePropTip
        {
            set
            {
                PlayerPrefs.SetInt("IsShowTimePropTip", value);
            }
            get
            {
                //是否显示时间提示
                return PlayerPrefs.GetInt("IsShowTimePropTip", 0);
            }
        }

        /// <summary>
        /// 是否解锁任务
        /// </summary>
        public bool IsUnlockTask
        {
            set
            {
                if (value)
                {
                    PlayerPrefs.SetInt("IsUnlockTask", 1);
                }
                else
                {
                    PlayerPrefs.SetInt("IsUnlockTask", 0);
                }
            }
            get
            {
                return PlayerPrefs.GetInt("IsUnlockTask", 0) == 1;
            }
        }




        /// <summary>
        /// 加农炮击杀成功
        /// </summary>
        public bool SuccessKillBoss { get; set; }


        /// <summary>
        /// 超级矿场增加20%价格
        /// </summary>
        public double CurrentSuperMineIncomeCount
        {
            get
            {
                // The dictionary is indexed directly, so a missing SuperMineProfitability entry
                // throws KeyNotFoundException.
                TechnologyNode node = Singleton<TechnologySystem>.Instance.TechnologySets[TechnologyType.SuperMineProfitability];
                // The technology buff is stored scaled by 10000, so a Buff of 2000 yields 0.2.
                return node.techNodeData.Buff / 10000d;
            }
        }

        /// <summary>
        /// 当前超级矿场收益
        /// </summary>
        public string CurrentSuperMineIncome { get; set; }

        /// <summary>
        /// Boss战开启
        /// </summary>
        public bool ExcuteBossBattle { get; set; } = false;

        /// <summary>
        /// 超级矿场开启
        /// </summary>
        public bool EnableSuperMine { get; set; } = false;



        /// <summary>
        /// X2转盘持续时间剩余时间
        /// </summary>
        public float SuperMineDoubleSpeedCountDownTime
        {
            set
            {
                PlayerPrefs.SetFloat("SuperMineDoubleSpeedCountDownTime", value);
            }
            get
            {
                return PlayerPrefs.GetFloat("SuperMineDoubleSpeedCountDownTime", 0f);
            }
        }

        /// <summary>
        /// X2持续时间
        /// </summary>
        public float DoubleSpeedCountDownTime
        {
            set
            {
                PlayerPrefs.SetFloat("DoubleSpeedCountDownTime", value);
            }
            get
            {
                // Reading clamps a negative stored value to 0 and writes the 0 back, so a
                // per-frame decrement in ExcuteTurntableDoubleSpeed that overshoots zero is
                // corrected on the next read.
                float time = PlayerPrefs.GetFloat("DoubleSpeedCountDownTime", 0f);
                if (time < 0f)
                {
                    time = 0f;
                    PlayerPrefs.SetFloat("DoubleSpeedCountDownTime", 0f);
                }
                return time;
            }
        }

        /// <summary>
        /// 开启X2计时器
        /// </summary>
        public void AddX2SpeedCountDownTime(float time)
        {
            // Adds to whatever is left, so adding 60 seconds with 30 remaining leaves 90; the
            // total is then set to that new remaining value, not increased by time.
            this.DoubleSpeedCountDownTime += time;

            GameEntry.OtherData.DoubleSpeedCountTotalDownTime = DoubleSpeedCountDownTime;
            
            // A new countdown starts and a speed prop use is counted only when the previous X2 run
            // has ended; adding time to a running boost just extends it.
            if (DoubleSpeedTimeEnd)
            {
                Singleton<BaseSystem>.Instance.StartExcuteDoubleSpeedCountdown();
                SpeedPropCount++;
            }
        }

        /// <summary>
        /// X2转盘持续时间剩余时间
        /// </summary>
        public float DoubleSpeedCountTotalDownTime
        {
            set
            {
                PlayerPrefs.SetFloat("DoubleSpeedCountTotalDownTime", value);
            }
            get
            {
                return PlayerPrefs.GetFloat("DoubleSpeedCountTotalDownTime", 0f);
            }
        }

        /// <summary>
        /// 开启X2
        /// </summary>
        public bool DoubleSpeed { get; set; } = false;

        /// <summary>
        /// X3转盘持续时间剩余时间
        /// </summary>
        public float DoubleIncomeCountDownTime
        {
            set
            {
                PlayerPrefs.SetFloat("DoubleIncomeCountDownTime", value);
            }
            get
            {
                return PlayerPrefs.GetFloat("DoubleIncomeCountDownTime", 0f);
            }
        }

        /// <summary>
        /// 开启X3计时器
        /// </summary>
        public void AddX3IncomeCountDownTime(float time)
        {
            // Same top-up rule as AddX2SpeedCountDownTime, applied to the X3 income timer, whose
            // getter has no negative clamp.
            this.DoubleIncomeCountDownTime += time;

            GameEntry.OtherData.DoubleIncomeTotalCountDownTime = DoubleIncomeCountDownTime;

            // A new X3 countdown and an IncomePropCount increment happen only if the last run had
            // finished.
            if (DoubleIncomeTimeEnd)
            {
                Singleton<BaseSystem>.Instance.StartExcuteThreeIncomeCountdown();
                IncomePropCount++;
            }
        }

        /// <summary>
        /// X2转盘持续时间剩余时间
        /// </summary>
        public float DoubleIncomeTotalCountDownTime
        {
            set
            {
                PlayerPrefs.SetFloat("DoubleIncomeTotalCountDownTime", value);
            }
            get
            {
                return PlayerPrefs.GetFloat("DoubleIncomeTotalCountDownTime", 0f);
            }
        }

        /// <summary>
        /// 开启X3
        /// </summary>
        public bool ThreeIncome { get; set; } = false;

        /// <summary>
        /// 获取资源文件
        /// </summary>
        /// <param name="assetsName">资源名称</param>
        /// <returns></returns>
        public object this[string assetsName]
        {
            get
            {
                // Cache first; on a miss each folder in AssetsPaths is tried in order with
                // Resources.Load, e.g. "fzzyjw" tries "Entities/fzzyjw", then "UIForms/fzzyjw" and
                // so on, and the first hit is cached under the bare name. Misses are not cached,
                // so a name that is not found repeats all ten loads and the log line on every
                // request.
                object result = null;
                if (TotalResourcesDict.ContainsKey(assetsName))
                {
                    return TotalResourcesDict[assetsName];
                }
                else
                {
                    for (int i = 0; i < AssetsPaths.Length; i++)
                    {
                        result = Resources.Load(AssetsPaths[i] + "/" + assetsName);
                        if (result != null)
                        {
                            TotalResourcesDict[assetsName] = result;
                            return result;
                        }
                    }
                }
                Debug.Log("没找到资源！" + assetsName);
                return null;
            }

            set
            {
                // The setter only adds new names and never replaces an entry already cached or
                // loaded.
                if (!TotalResourcesDict.ContainsKey(assetsName))
                {
                    TotalResourcesDict[assetsName] = value;
                }
            }
        }

        protected override void Awake()
        {
            base.Awake();

            // Cached once here, so later resolution changes are not reflected in Width and Height.
            Width = Screen.width;

            Height = Screen.height;

            // Replaces any Inspector value with 0.05 at startup, the chance used by the roll in
            // TryOpenInterstitialAdmob.
            UIInterstitialAdmobChance = 0.05f;
        }

        /// <summary>
        /// Set only by EnterBossBattleScene, which serves both the editor shortcuts and the timed
        /// boss countdown.
        /// </summary>
        public GameWinUIForm.BossType CurrentBossType { get; private set; }

        // Use this for initialization
        public void Start()
        {
        }

        /// <summary>
        /// 去除资源文件后缀
        /// </summary>
        /// <param name="assetsName"></param>
        /// <returns></returns>
        public string RemoveAssetSuffix(string assetsName)
        {
            string newName = assetsName;
            // Cuts at the last dot only, so "ui/icon.bg.png" becomes "ui/icon.bg"; a name without
            // a dot is returned unchanged.
            if (assetsName.Contains("."))
            {
                for (int i = assetsName.Length - 1; i >= 0; i--)
                {
                    if (assetsName[i] == '.')
                    {
                        newName = assetsName.Substring(0, i);
                        break;
                    }
                }
            }
            return newName;
        }

        /// <summary>
        /// 通过路径获取资源名称（包含后缀）
        /// </summary>
        /// <returns></returns>
        public string GetAssetFromPath(string path)
        {
            string newPath = path;
            for (int i = newPath.Length - 1; i >= 0; i--)
            {
                if (newPath[i] == '\\' || newPath[i] == '/')
                {
                    newPath = newPath.Substring(i + 1);
                    break;
                }
            }
            return newPath;
        }

        /// <summary>
        /// 获取资源后缀名称
        /// </summary>
        /// <returns></returns>
        public string GetAssetSuffix(string path)
        {
            // Stripping the folder first keeps a dot in a folder name from being read as the
            // suffix, so "Tex.v1/coin" gives null.
            path = GetAssetFromPath(path);
            string suffix = null;

            if (path.Contains("."))
            {
                // The suffix starts after the last dot, so "a.b.png" gives "png". With no dot,
                // the result is null.
                suffix = path.Substring(path.LastIndexOf('.') + 1);
            }

            return suffix;
        }

        /// <summary>
        /// 通过路径获取资源名称（不包含后缀）
        /// </summary>
        /// <returns></returns>
        public string GetOnlyAssetsName(string path)
        {
            // Folder first, then suffix: "UI/Icons/coin.png" becomes "coin.png" and then "coin".
            path = GetAssetFromPath(path);

            path = RemoveAssetSuffix(path);

            return path;
        }

        /// <summary>
        /// texture2D转Sprite,Widget的pivot值是（0.5f，0.5f）
        /// </summary>
        /// <returns></returns>
        public Sprite GetSpriteFromTexture2D(Texture2D t2d)
        {
            Sprite sp = null;
            if (t2d != null)
            {
                // The sprite covers the whole texture, and its pivot argument is Vector2.zero, the
                // bottom-left corner of the rect; a null texture gives null.
                sp = Sprite.Create(t2d, new Rect(Vector2.zero, new Vector2(t2d.width, t2d.height)), Vector2.zero);
            }
            return sp;
        }

        /// <summary>
        /// object  asset转Sprite
        /// </summary>
        /// <returns></returns>
        public Sprite GetSpriteFromAsset(object asset)
        {
            Sprite sp = null;
            if (asset != null)
            {
                // Explicit cast: a non-null asset that is not a Texture2D throws
                // InvalidCastException here instead of returning null. The sprite uses the same
                // full-texture rect and bottom-left pivot as GetSpriteFromTexture2D.
                Texture2D t2d = (Texture2D)asset;
                if (t2d != null)
                {
                    sp = Sprite.Create(t2d, new Rect(Vector2.zero, new Vector2(t2d.width, t2d.height)), Vector2.zero);
                }
            }
            return sp;
        }


        /// <summary>
        /// 延迟多长时间评分
        /// </summary>
        /// <returns></returns>
        private IEnumerator DelayGoToAppraise()
        {
            // Waits 600 seconds of scaled time, since WaitForSeconds follows Time.timeScale,
            // before the appraisal prompt is allowed; TryOpenInterstitialAdmob later consumes
            // m_enableAppraise.
            yield return new WaitForSeconds(600f);
            m_enableAppraise = true;
        }

        // Update is called once per frame
        void Update()
        {
            //必须放在Update里面
            if(IsFinishedGuide&&!HasStoreAppraise&&!m_willGoToAppraise)
            {
                // The flag is set before the delay starts, so this block runs once instead of
                // restarting the delay every frame; stopping by name before starting keeps two
                // delays from running, which works because the coroutine is started by its string
                // name.
                m_willGoToAppraise = true;
                StopCoroutine("DelayGoToAppraise");
                StartCoroutine("DelayGoToAppraise");
            }

            if (GuideManager.instance != null)
            {
                // Copies GuideManager.instance.IsGuiding into this field every frame while a guide
                // manager exists; otherwise the field keeps its last value.
                是否完成新手引导 = GuideManager.instance.IsGuiding;
            }

            if (!PlayerController.InBossScene)
            {
                // Editor-only shortcuts: keys 1, 2 and 3 enter boss scenes One, Two and Three, and
                // setting BeginEnterBossBattleScene blocks further shortcuts until something
                // clears it. Key 2 picks play type One or Two at random with even odds.
                if (!BeginEnterBossBattleScene && Application.isEditor)
                {
                    if (Input.GetKeyDown(KeyCode.Alpha1))
                    {
                        BeginEnterBossBattleScene = true;
                        PlayerController.CurrentPlayType = PlayType.One;
                        EnterBossBattleScene(BossType.One);
                    }

                    if (Input.GetKeyDown(KeyCode.Alpha2))
                    {
                        BeginEnterBossBattleScene = true;
                        PlayerController.CurrentPlayType = Random.value > 0.5f ? PlayType.One : PlayType.Two;
                        EnterBossBattleScene(BossType.Two);
                    }
                    if (Input.GetKeyDown(KeyCode.Alpha3))
                    {
                        BeginEnterBossBattleScene = true;
                        PlayerController.CurrentPlayType = PlayType.Two;
                        EnterBossBattleScene(BossType.Three);
                    }
                }
            }
            if (Application.isEditor)
            {
                if (Input.GetKeyDown(KeyCode.Space))
                {
                    // In the editor, Space opens the appraisal form when it is not showing and
                    // closes it otherwise.
                    if (AppraisUIForm.Instance == null || !AppraisUIForm.Instance.isActiveAndEnabled)
                    {
                        AppraisUIForm.OpenThisUIForm();
                        Debug.LogError("打开");
                    }
                    else
                    {
                        AppraisUIForm.CloseThisUIForm();
                        Debug.LogError("关闭");
                    }
                }
            }
        }

        #region 成就、数值、工具方法

        /// <summary>
        /// 比较coin与current大小
        /// </summary>
        /// <param name="coin"></param>
        /// <param name="current"></param>
        /// <returns>coin小于等于current返回True，大于返回False</returns>
        public bool CompareCoin(string coin, string current = null)
        {
            // An empty or null coin counts as affordable.
            if (string.IsNullOrEmpty(coin))
            {
                return true;
            }
            //判断coin合法性
            for (int i = 0; i < coin.Length; i++)
            {
                // Any non-digit in coin, such as a minus sign or a decimal point, makes the result
                // false; current is not checked this way.
                if (coin[i] < '0' || coin[i] > '9')
                {
                    return false;
                }
            }
            if (current == null)
            {
                // A null current falls back to the saved coin total in ArchiveManager.
                current = ArchiveManager.Coin;
            }
            //相等返回true
            if (coin == current)
            {
                return true;
            }
            // Numbers are compared as digit strings, so a longer string is the larger value, e.g.
            // "120" against "99" returns false because three digits beat two; this holds only when
            // neither string has leading zeros.
            if (coin.Length > current.Length)
            {
                return false;
            }
            if (coin.Length < current.Length)
            {
                return true;
            }
            //相同长度情况
            for (int i = 0; i < current.Length; i++)
            {
                // Equal lengths: the first differing digit decides, e.g. "123" against "129"
                // returns true at the third digit.
                if (int.Parse(coin[i].ToString()) > int.Parse(current[i].ToString()))
                {
                    return false;
                }
                if (coin[i] < current[i])
                {
                    return true;
                }
            }

            return true;
        }

        #endregion


        /// <summary>
        /// 打开Boss战场景
        /// </summary>
        /// <param name="boss_type"></param>
        public void EnterBossBattleScene(GameWinUIForm.BossType boss_type)
        {
            // Each boss type fires a LoadBossSceneEventSets with its own scene index, a scene name
            // from "Boss_0" to "Boss_2" and a BeginLoad status; loading is left to that event's
            // listeners. BossType.None fires nothing, yet CurrentBossType is still set and the
            // boss-coming tip below still shows.
            CurrentBossType = boss_type;
            switch (boss_type)
            {
                case GameWinUIForm.BossType.One:
                    GameEntry.Event.Fire(this, new LoadBossSceneEventSets(2, "Boss_0", LoadSceneStatus.BeginLoad, this));
                    break;
                case GameWinUIForm.BossType.Two:
                    GameEntry.Event.Fire(this, new LoadBossSceneEventSets(3, "Boss_1", LoadSceneStatus.BeginLoad, this));
                    break;
                case GameWinUIForm.BossType.Three:
                    GameEntry.Event.Fire(this, new LoadBossSceneEventSets(4, "Boss_2", LoadSceneStatus.BeginLoad, this));
                    break;
                case GameWinUIForm.BossType.None:
                default:
                    break;
            }
            // MainUIForm.Current is used without a null check, so the main UI must exist before
            // any boss scene is entered.
            MainUIForm.Current.ShowBossComingTip();
        }


        #region 根据时间概率进入Boss战

        /// <summary>
        /// 开始倒计时
        /// </summary>
        public void StartCountDown()
        {
            // Stop-then-start by name restarts the countdown rather than stacking a second copy;
            // IsStartBossBattleCountDown only records the request, and the coroutine never clears
            // it.
            StopCoroutine("BossBattleCountDown");
            StartCoroutine("BossBattleCountDown");
            IsStartBossBattleCountDown = true;
        }

        /// <summary>
        /// 停止倒计时
        /// </summary>
        public void StopCountDown()
        {
            StopCoroutine("BossBattleCountDown");
            // Stopping leaves BossBattleSceneCountTime as it is, so a later start resumes from the
            // remaining time.
            IsStartBossBattleCountDown = false;
        }


        /// <summary>
        /// 开始UFO计时
        /// </summary>
        public void StartExcuteUFO()
        {
            // Restarting re-rolls the wait, since ExcuteUFO draws a fresh m_ufoCD when it begins.
            StopCoroutine("ExcuteUFO");
            StartCoroutine("ExcuteUFO");
            IsStartExcuteUFO = true;
        }

        /// <summary>
        /// 停止UFO计时
        /// </summary>
        public void StopExcuteUFO()
        {
            StopCoroutine("ExcuteUFO");
            IsStartExcuteUFO = false;
        }

        /// <summary>
        /// 执行UFO
        /// </summary>
        /// <returns></returns>
        IEnumerator ExcuteUFO()
        {
            // UFOCDTime is a computed property, so every read gives a new random wait between 180
            // and 300 seconds.
            m_ufoCD = UFOCDTime;
            while (true)
            {
                // These conditions skip the frame without touching m_ufoCD, so time spent in
                // guides, boss battles or with the best car below level 8 does not count toward
                // the UFO.
                if (SuperMineGuideTip.IsGuide || GuideManager.instance.IsGuiding || ExcuteBossBattle || ArchiveManager.CarCurrentMaxLv < 8 || PlayerController.InBossScene)
                {
                    yield return 0;
                    continue;
                }
                //如果处于vip界面等待打开完成
                while (PauseUFOCD || (VIPUIForm.Current != null && VIPUIForm.Current.isActiveAndEnabled))
                {
                    // Holds here while the countdown is paused or the VIP form is open; once
                    // released, the frame continues straight to the decrement.
                    yield return 0;
                }

                // Frame time is subtracted only on frames that passed both gates.
                m_ufoCD -= Time.deltaTime;

                if (m_ufoCD <= 0f)
                {
                    //先关闭所有UI界面
                    if (OtherUIIsOpen)
                    {
                        CloseAllUIForm();
                    }
                    // The next wait is rolled before UFOEnter starts its 20-second countdown, so
                    // the following UFO timer counts from this same frame.
                    m_ufoCD = UFOCDTime;
                    UFOEnter.Instance.StartCountDown(20f);
                }
    
                yield return 0;
            }
        }

        /// <summary>
        /// 倒计时
        /// </summary>
        /// <returns></returns>
        IEnumerator BossBattleCountDown()
        {
            while (true)
            {
                //确保BossBattleSceneCountTime有值
                if (BossBattleSceneCountTime <= 0f)
                {
                    // A new wait is rolled only when the old one has run out and the boss system
                    // gives exactly two bounds; float Random.Range can return either end. Without
                    // those bounds the time stays at or below zero, so the boss fires as soon as
                    // the gates below open.
                    if (Singleton<BaseSystem>.Instance != null && Singleton<BaseSystem>.Instance.bossRefreshTime != null && Singleton<BaseSystem>.Instance.bossRefreshTime.Count == 2)
                    {
                        BossBattleSceneCountTime = Random.Range(Singleton<BaseSystem>.Instance.bossRefreshTime[0], Singleton<BaseSystem>.Instance.bossRefreshTime[1]);
                        Debug.Log(string.Format("设置进入Boss战场景时间：{0}", BossBattleSceneCountTime));
                    }
                }

                // Blocks the countdown while a UFO is pending, a guide runs, the best car is below
                // level 5, another form is open, the super mine is active, a boss scene is loaded,
                // or the app is unfocused or paused; none of that time is subtracted.
                while (UFOEnter.Instance.ExcuteUFOEnterCD || SuperMineGuideTip.IsGuide || ArchiveManager.CarCurrentMaxLv < 5 || OtherUIIsOpen || EnableSuperMine || PlayerController.InBossScene || !GameEntry.MyHotFixComponent.IsFocus || GameEntry.MyHotFixComponent.IsPause || GuideManager.instance.IsGuiding)
                {
                    yield return 0;
                }

                // Decrement and test happen in one step; on expiry with no bosses listed or a
                // guide running nothing happens, and the next loop re-rolls the wait.
                if ((BossBattleSceneCountTime -= Time.deltaTime) <= 0f)
                {
                    if (Singleton<BaseSystem>.Instance.EnemyBosses != null && Singleton<BaseSystem>.Instance.EnemyBosses.Count > 0 && !GuideManager.instance.IsGuiding)
                    {
                        //先关闭所有UI界面
                        CloseAllUIForm();
                        ExcuteBossBattle = true;
                        // Integer Random.Range excludes its upper bound, so with three bosses the
                        // result is 1, 2 or 3; the number is cast straight to BossType by value.
                        // Bosses 1 and 3 force a play type, while boss 2 keeps the current one.
                        CurrentBoss = Random.Range(1, Singleton<BaseSystem>.Instance.EnemyBosses.Count + 1);

                        if (CurrentBoss == 1)
                        {
                            PlayerController.CurrentPlayType = PlayType.One;
                        }
                        if (CurrentBoss == 3)
                        {
                            PlayerController.CurrentPlayType = PlayType.Two;
                        }

                        EnterBossBattleScene((GameWinUIForm.BossType)CurrentBoss);

                        // The loop then sleeps ten seconds before checking again; ExcuteBossBattle
                        // stays true until other code clears it.
                        yield return new WaitForSeconds(10);
                    }
                }
                yield return 0;
            }
        }

        /// <summary>
        /// 关闭所有其他界面
        /// </summary>
        public void CloseAllUIForm()
        {
            #region 通用首页按钮-界面存在
            // Each form is closed only if an instance exists and is active, so calling this with
            // nothing open does nothing.
            if (NewCarUIForm.Current != null && NewCarUIForm.Current.isActiveAndEnabled )
        {
                NewCarUIForm.Current.CloseUIForm();
            }

            if(GetUIForm.Current != null && GetUIForm.Current.isActiveAndEnabled )
            {
                GetUIForm.Current.CloseUIForm();
            }

            if (Get1UIForm.Current != null && Get1UIForm.Current.isActiveAndEnabled)
            {
                Get1UIForm.Current.CloseUIForm();
            }
                

            if (BackUIForm.Current != null && BackUIForm.Current.isActiveAndEnabled)
            {
                BackUIForm.Current.CloseUIForm();
            }

            if (SetUIForm.Current != null && SetUIForm.Current.isActiveAndEnabled)
            {
                SetUIForm.Current.CloseUIForm();
            }

            if (SignUIForm.Current != null && SignUIForm.Current.isActiveAndEnabled)
            {
                SignUIForm.Current.CloseUIForm();
            }

            if (UpCarUIForm.Current != null && UpCarUIForm.Current.isActiveAndEnabled)
            {
                UpCarUIForm.Current.CloseUIForm();
            }

            if (UpgraderUIForm.Current != null && UpgraderUIForm.Current.isActiveAndEnabled)
            {
                UpgraderUIForm.Current.CloseUIForm();
            }

            if (TaskUIForm.Current != null && TaskUIForm.Current.isActiveAndEnabled)
            {
                TaskUIForm.Current.CloseUIForm();
            }

            if (VIPUIForm.Current != null && VIPUIForm.Current.isActiveAndEnabled)
            {
                VIPUIForm.Current.CloseUIForm();
            }

            if (BaseViewUIForm.Current != null && BaseViewUIForm.Current.isActiveAndEnabled)
            {
                    BaseViewUIForm.Current.CloseUIForm();
            }

            if (PropUIForm.Current != null && PropUIForm.Current.isActiveAndEnabled)
            {
                PropUIForm.Current.CloseUIForm();
            }

            if (ShopUIForm.Current != null && ShopUIForm.Current.isActiveAndEnabled)
            {
                ShopUIForm.Current.CloseUIForm();
            }

            if (SetUIForm.Current != null && SetUIForm.Current.isActiveAndEnabled)
            {
                SetUIForm.Current.CloseUIForm();
            }

            if (IllustrationUIForm.Current != null && IllustrationUIForm.Current.isActiveAndEnabled)
            {
                IllustrationUIForm.Current.CloseUIForm();
            }
            #endregion

            #region 特殊界面
            // The super mine result form is hidden through its own panel setter with "0" and 0
            // rather than through CloseUIForm.
            if (SuperMineResultUIForm.Instance != null && SuperMineResultUIForm.Instance.IsShow)
            {
                SuperMineResultUIForm.Instance.SetSuperMineResultPanel(false, "0", 0);
            }


            if (AppraisUIForm.Instance != null && AppraisUIForm.Instance.isActiveAndEnabled)
            {
                AppraisUIForm.Instance.CloseUIForm();
            }

            #endregion
        }
        #endregion


        #region 打开Admob业务

        /// <summary>
        /// 尝试打开插页广告
        /// </summary>
        public bool TryOpenInterstitialAdmob(GameObject go)
        {
            // A pending appraisal takes priority: with no guide running and the ten-minute delay
            // passed, the flag is consumed, other forms close and the appraisal form opens,
            // returning true. Otherwise a VIP subscription or any running guide suppresses the ad.
            if (!GuideManager.instance.IsGuiding && !SuperMineGuideTip.IsGuide && m_enableAppraise)
            {
                m_enableAppraise = false;
                //生成商店评分  --  并发奖励数量
                CloseAllUIForm();
                AppraisUIForm.OpenThisUIForm();
                return true;
            }
            else
            {
                if (GameEntry.MyIAPComponent.HasSubscriptionVIP || GuideManager.instance.IsGuiding || SuperMineGuideTip.IsGuide)
                {
                    return false;
                }
            }
            //概率打开UI插页广告
            if (ArchiveManager.CarCurrentMaxLv >= 6)
            {
                // Random.value lies between 0 and 1, so with the default 0.05 about one call in
                // twenty shows the ad, passing go to the ad component; the best car must be at
                // least level 6.
                if (Random.value < UIInterstitialAdmobChance)
                {
                    GameEntry.MyAdmobComponent.OnClickedTriggerUIInterstitialAdmobButton(go);

                    Debug.LogError("显示插页广告");

                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 开启计时插页广告
        /// </summary>
        public void StartExcuteTriggerUIInterstitialAdmob()
        {
            // Restarting by name resets the countdown, since the coroutine reloads the full
            // cooldown when it starts.
            StopCoroutine("ExcuteTriggerUIInterstitialAdmob");
            StartCoroutine("ExcuteTriggerUIInterstitialAdmob");
        }

        /// <summary>
        /// 打开插页广告
        /// </summary>
        IEnumerator ExcuteTriggerUIInterstitialAdmob()
        {
            // Overwrites the remaining time with the full cooldown, so the field's initial value
            // matters only before this coroutine runs.
            CurrentTrigerUIInterstitialAdmobCDTime = TrigerUIInterstitialAdmobCDTime;

            while (true)
            {
                // While TriggerUIAdmobCD is true the countdown stands still, so the flag is raised
                // at most once until other code clears it; guides, a low car level, lost focus and
                // pause freeze it too.
                if (ArchiveManager.CarCurrentMaxLv < 6 || GuideManager.instance.IsGuiding || SuperMineGuideTip.IsGuide || TriggerUIAdmobCD || !GameEntry.MyHotFixComponent.IsFocus|| GameEntry.MyHotFixComponent.IsPause)
                {
                    yield return 0;
                    continue;
                }

                if ((CurrentTrigerUIInterstitialAdmobCDTime -= Time.deltaTime) <= 0f)
                {
                    // Each expiry restores the full cooldown and raises TriggerUIAdmobCD; with 300
                    // seconds the flag rises at most once per five minutes of eligible play.
                    CurrentTrigerUIInterstitialAdmobCDTime = TrigerUIInterstitialAdmobCDTime;
                    TriggerUIAdmobCD = true;
                }

                yield return 0;
            }
        }

        #endregion

        #region 超级矿场方法

        /// <summary>
        /// 获取倒计时
        /// </summary>
        /// <param name="second"></param>
        /// <returns></returns>
        public string GetHMSTime(float second)
        {
            string hourText = "00";
            string minuteText = "00";
            string secondText = "00";

            int hours = 0;
            int minutes = 0;
            int seconds = 0;

            // Splits seconds into whole hours, minutes and seconds, dropping fractions: 3725 gives
            // 1 hour, then the remaining 125 gives 2 minutes, then 5 seconds, formatted
            // "01:02:05". Exactly 3600 skips both inner branches and gives "01:00:00".
            if (second >= 3600)
            {
                hours = (int)(second / 60f / 60f);
                if (hours * 60 * 60 < second)
                {
                    minutes = (int)((second - hours * 60f * 60f) / 60f);
                    if (minutes * 60 + hours * 60 * 60 < second)
                    {
                        seconds = (int)(second - (minutes * 60 + hours * 60 * 60));
                    }
                }
            }
            else if (second >= 60)
            {
                minutes = (int)(second / 60);
                if (minutes * 60 < second)
                {
                    seconds = (int)(second - minutes * 60);
                }

            }
            else
            {
                // Below a minute only seconds are set, so 59.7 becomes "00:00:59".
                seconds = (int)(second);
            }

            hourText = hours.ToString("0");
            minuteText = minutes.ToString("0");
            secondText = seconds.ToString("0");

            // Values below 10 get a leading zero; 100 hours or more print all their digits.
            if (hours < 10)
            {
                hourText = "0" + hourText;
            }
            if (minutes < 10)
            {
                minuteText = "0" + minuteText;
            }
            if (seconds < 10)
            {
                secondText = "0" + secondText;
            }
            return hourText + ":" + minuteText + ":" + secondText;
        }

        /// <summary>
        /// 获取当前的收益信息
        /// </summary>
        /// <param name="startValue"></param>
        /// <param name="endValue"></param>
        public void GetIncomeInfo(ref double startValue, ref double endValue)
        {
            // Both ref outputs come from the ProductRatio node, current and next level, divided by
            // 10000, so a Buff of 15000 gives 1.5; indexing throws if either dictionary lacks that
            // entry.
            Dictionary<TechnologyType, TechnologyNode> TechnologySets = Singleton<TechnologySystem>.Instance.TechnologySets;
            Dictionary<TechnologyType, TechnologyNode> NextTechnologySets = Singleton<TechnologySystem>.Instance.NextTechnologySets;

            TechnologyNode node = TechnologySets[TechnologyType.ProductRatio];
            TechnologyNode nextNode = NextTechnologySets[TechnologyType.ProductRatio];
            startValue = node.techNodeData.Buff / 10000d;
            endValue = nextNode.techNodeData.Buff / 10000d;
        }
        #endregion

        #region X2或3转盘使用战斗内持续时间
        public void StartCountDown(float time, bool start)
        {
            // Time is always added to the persisted X2 remaining time, but the per-frame decrement
            // restarts only when start is true, so passing false adds time and stops any running
            // countdown.
            DoubleSpeedCountDownTime += time;
            StopCoroutine("ExcuteTurntableDoubleSpeed");
            if (start)
            {
                StartCoroutine("ExcuteTurntableDoubleSpeed");
            }
        }

        /// <summary>
        /// 时长判断
        /// </summary>
        /// <returns></returns>
        private IEnumerator ExcuteTurntableDoubleSpeed()
        {
            while (true)
            {
                // Ticks the persisted X2 time down every frame until it reaches zero, then ends;
                // the last step can leave a small negative value, which the getter clamps to 0 on
                // the next read.
                if (DoubleSpeedCountDownTime > 0f)
                {
                    DoubleSpeedCountDownTime -= Time.deltaTime;
                    yield return 0;
                }
                else
                {
                    break;
                }
            }
        }
        #endregion

        /// <summary>
        /// 计算指定时间的当前最大矿车收益
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public string GetMaxCarIncome(int time)
        {
            // Multiplies the best car's current income by time through GetTimeIncome.
            return GetTimeIncome(GetMaxCarIncome(), time);
        }

        /// <summary>
        /// 计算指定时间的矿车收益
        /// </summary>
        /// <param name="income"></param>
        /// <param name="time"></param>
        /// <returns></returns>
        public string GetTimeIncome(string income, int time)
        {
            // BigInteger keeps the product exact for incomes beyond the range of long; income must
            // be a plain integer string or Parse throws. Example: "1500" with time 60 gives
            // "90000".
            BigInteger bigInteger = BigInteger.Parse(income);
            bigInteger = bigInteger * time;
            return bigInteger.ToString();
        }

        /// <summary>
        /// 获取当前最大矿车收益
        /// </summary>
        /// <returns></returns>
        public string GetMaxCarIncome()
        {
            // The best car sits at index CarCurrentMaxLv - 1, so level 1 reads cars[0] and the
            // level must be at least 1; its income and unit go through Unit2String before
            // CalculatorUtil.Addition with "0" gives the returned string.
            return CalculatorUtil.Addition("0", Unit2String.UnitToString(GameControl.Instance.cars[ArchiveManager.CarCurrentMaxLv - 1].Income, Unit2String.UType(GameControl.Instance.cars[ArchiveManager.CarCurrentMaxLv - 1].IncomeUnit)));
        }

        private void OnGUI()
        {
        }

        #region 打开商店评分
        /// <summary>
        /// 执行打开应用商店商店评分
        /// </summary>
        public void ExcuteAppStoreAppraise()
        {
            // Skipped in the editor, where the Android Java classes used below are not available.
            if (!Application.isEditor)
            {
                OpenAppInMarket(Application.identifier);
            }
        }

        /// <summary>
        /// 打开GP市场
        /// </summary>
        /// <param name="appid"></param>
        private void OpenAppInMarket(string appid)
        {
            // Builds an ACTION_VIEW intent for the store details page of the given package id and
            // starts it from the current Unity activity, so the system opens whichever app handles
            // that address.
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
            AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject uri = new AndroidJavaObject("java.lang.String", "https://play.google.com/store/apps/details?id=" + appid);
            AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent", intentClass.GetStatic<AndroidJavaObject>("ACTION_VIEW"), uriClass.CallStatic<AndroidJavaObject>("parse", uri));
            currentActivity.Call("startActivity", intent);
        }
        #endregion


        #region 打开FB
        /// <summary>
        /// 在Unity中执行打开Facebook
        /// </summary>
        private void OpenFacebook()
        {
            // Opens the page in the installed app through its own URL scheme when its package is
            // present, and in the browser otherwise.
            if (JudgeHaveApp("com.facebook.katana"))
            {
                Application.OpenURL("fb://page/000000000000000/");
            }
            else
            {
                Application.OpenURL("https://www.facebook.com/examplestudiopage");
            }
        }

        /// <summary>
        /// 判断手机是否存在该应用
        /// </summary>
        /// <param name="pageName"></param>
        private bool JudgeHaveApp(string pageName)
        {
            using AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            using AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");

            //获得PackageManager对象
            using AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");

            //得到应用列表
            using AndroidJavaObject appList = packageManager.Call<AndroidJavaObject>("getInstalledPackages", 0);

            //获得已安装应用的数量
            int count = appList.Call<int>("size");

            // Walks the installed package list one entry at a time, returning true at the first
            // packageName equal to pageName; each entry's Java reference is released at the end of
            // its iteration by the using declaration, and the outer references when the method
            // returns.
            for (int i = 0; i < count; i++)
            {
                // 逐条判断
                using AndroidJavaObject app = appList.Call<AndroidJavaObject>("get", i);
                string appInfo = app.Get<string>("packageName");
                if (appInfo.CompareTo(pageName) == 0)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion
    }
}
