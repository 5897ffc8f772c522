/*
 * Drives the base-upgrade popup: it shows the three technology bars with their costs and buffs,
 * lets the player swipe or tap through base levels, and shows a 3D airship for the level in view.
 * Start wires the buttons and builds the airships, OnEnable swaps the main form's 3D scene for
 * this one, and RefreshTechnologyInformation redraws costs, which ad-bought flags in
 * OtherFrameWorkDataComponent halve. Technology level-ups go out through EventMgr. When all three
 * bars fill, Full swaps the skill panel for the base upgrade button, and the BaseUpgradeComplete
 * event brings back the skill panel through LaterUpgradeReNewBar.
 */
using System;
using UnityEngine;
using UnityGameFramework.Runtime;
using System.Collections;
using System.Collections.Generic;
using GameMain;
using DG.Tweening;
using UnityEngine.UI;

using UnityEngine.SceneManagement;
using SUIFW;

public class BaseViewUIForm : BaseUIForm
{
    /// <summary>
    /// One airship per base level: index i holds the ship for level i + 1. InitAirShip fills it,
    /// and SetAirship picks from it by m_index.
    /// </summary>
    public List<GameObject> AirShips = new List<GameObject>();
    //基地升级升级飞船
    private static BaseViewUIForm _instance;

    /// <summary>
    /// Returns the first instance that ran Awake; later instances do not replace it.
    /// </summary>
    public static BaseViewUIForm Current
    {
        get { return _instance; }
    }

    [Header("箭头")]
    public GameObject[] m_goArrows;
    public GameObject m_goBaselv;
    public GameObject[] m_goUnlockBaseTip;
    /// <summary>
    /// Three ad buttons; Awake binds index 0, 1 and 2 to the three technology discount handlers.
    /// </summary>
    public UnityEngine.UI.Button[] m_btnDiscounts;
    public GameObject[] m_goEffects;
    public Slider m_sliderCDTime;

    private BaseViewUIForm()
    {

    }

    public GameObject allBtn;
    public Button returnBtn;

    public Button upgradeBtn;
    public Text upgradeText;
    public GameObject upLock;

    public Button topBtn;
    public Button bottomBtn;
    public Button rightBtn;

    public GameObject skillView;
    public Transform bg;
    public List<Transform> skills;
    public List<Text> names;
    public List<Text> skill;
    public List<Image> bars;
    public List<GameObject> fulls;
    public List<Button> upBtns;
    public List<BoxCollider> upBtnBoxs;
    public List<Image> btnImages;
    public List<Text> moneys;
    public Sprite canUp;
    public Sprite dontUp;
    public Transform countDowm;
    public Transform bar;
    public Transform barRight;
    public Text countDowmText;
    public Button adBtn;
    public Button zeroBtn;

    public RawImage uibg;
    public Transform threeDUI;
    /// <summary>
    /// Found by tag in OnEnable, which Unity runs before Start, so Start can reparent threeDUI
    /// under it.
    /// </summary>
    Camera _camera;

    public Button landingBtn;
    public Transform lockLvTips;
    public Text lvText;
    public Text[] costText;
    public Text[] m_txtBuffs1;

    int fullCount;
    int zeroBtnId;
    public int cdTime;
    enum ViewState : int
    {
        Skill,
        Landing
    }

    ViewState state;
    public GameObject showShip;

    public GameObject m_goTop;
    public GameObject m_goDown;
    /// <summary>
    /// Base level being viewed. It starts at the current base level, and Top and Bottom keep it
    /// between that level and BaseSystem.MaxBaseLevel.
    /// </summary>
    int m_index;
    /// <summary>
    /// Screen points where a touch went down and where it came up. Update compares them to detect
    /// vertical swipes, and clears both while the upgrade button is showing.
    /// </summary>
    Vector3? oldPos, newPos;
    Vector3 skillPos1 = new Vector3(0, 0, 0);
    /// <summary>
    /// Skill panel positions: skillPos1 is on screen and skillPos2 is 720 units to the right, off
    /// screen.
    /// </summary>
    Vector3 skillPos2 = new Vector3(720, 0, 0);
    Vector3 countDowmPos1 = new Vector3(13, -95, 0);
    Vector3 countDowmPos2 = new Vector3(-720, -95, 0);

    #region Unity回调
    /// <summary>
    /// Sets up the singleton, the popup type and the starting viewed level before Start wires the
    /// other buttons.
    /// </summary>
    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        CurrentUIType.UIForms_Type = UIFormType.PopUp;
        m_index = BaseSystem.Instance.currentBaseLv;
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.ReverseChange;

        CurrentUIType.UIForm_LucencyType = UIFormLucenyType.ImPenetrable;

        state = ViewState.Skill;

        // At level 1 there is no lower level to move to, so the top button starts hidden.
        if (m_index == 1)
            this.topBtn.gameObject.SetActive(false);

        this.m_btnDiscounts[0].onClick.AddListener(OnClickedSkill0AdmobButton);
        this.m_btnDiscounts[1].onClick.AddListener(OnClickedSkill1AdmobButton);
        this.m_btnDiscounts[2].onClick.AddListener(OnClickedSkill2AdmobButton);
    }

    /// <summary>
    /// Wires the buttons, draws the bars and costs, moves the 3D UI under the camera's parent, and
    /// subscribes to BaseUpgradeComplete. The camera must already be set by OnEnable.
    /// </summary>
    void Start()
    {
        lockLvTips.gameObject.SetActive(false);

        UtilsUGUI.SetOnClick(upgradeBtn.gameObject, (go) =>
        {
            UpGrade();
        });
        UtilsUGUI.SetOnClick(topBtn.gameObject, (go) =>
        {
            Top();
        });
        UtilsUGUI.SetOnClick(bottomBtn.gameObject, (go) =>
        {
            Bottom();
        });
        UtilsUGUI.SetOnClick(rightBtn.gameObject, (go) =>
        {
            Right();
        });
        UtilsUGUI.SetOnClick(adBtn.gameObject, (go) =>
        {
            Ad();
        });
        UtilsUGUI.SetOnClick(returnBtn.gameObject, ReturnMainUI);

        this.closeEvent = ReturnMainUI;
        // Stored but not read again in this class.
        zeroBtnId = zeroBtn.GetComponent<DBtn>().id;
        RefreshTechnologyInformation();
        for (int i = 0; i < upBtns.Count; i++)
        {
            // Copies the loop index so each click handler keeps its own technology index and does
            // not capture the shared loop variable.
            int x = i;
            ShowBar(x);
            UtilsUGUI.SetOnClick(upBtns[i].gameObject, (go) =>
            {
                UpdateBar(x);
            });
        }

        // 给“即将解锁”按钮添加监听。
        this.upLock.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(OnClickedUpLockButton);

        // Shows the render texture owned by MainUIForm, so the 3D airships appear behind this
        // form's UI.
        uibg.texture = MainUIForm.Current.renderTexture;
        threeDUI.SetParent(_camera.transform.parent);
        threeDUI.localPosition = Vector3.zero;
        threeDUI.localScale = Vector3.one;
        AddEventListener();
        InitAirShip();
    }

    /// <summary>
    /// Runs on each show. It turns the effect on, hides the main form's 3D UI in favor of this one,
    /// and hides every airship until SetAirship shows the one for the viewed level. OnDisable
    /// reverses the swap.
    /// </summary>
    private void OnEnable()
    {
        BaseEffectController.Instance?.ShowOrHideEffect0(true);
        _camera = GameObject.FindGameObjectWithTag("_3DUICamera").GetComponent<Camera>();
        _camera.transform.parent.Find("MainUIForm3DUI").gameObject.SetActive(false);
        threeDUI.gameObject.SetActive(true);
        if (AirShips.Count > 0)
        {
            for (int i = 0; i < AirShips.Count; i++)
            {
                AirShips[i].SetActive(false);
            }
        }
        RefreshTechnologyInformation();
    }

    /// <summary>
    /// Records which discount was clicked before asking the ad component to play. The ad component
    /// is handed this form, so it can call back into ExcuteClickedDiscountUpgradeButton.
    /// </summary>
    public void OnClickedSkill0AdmobButton()
    {
        GameMain.OtherFrameWorkDataComponent.CurrentClickedAdmobType = BaseUpgradeAdmob.Skill0;
        GameMain.GameEntry.MyAdmobComponent.OnClickedBaseUpgradeAdmobButton(this);
    }

    public void OnClickedSkill1AdmobButton()
    {
        GameMain.OtherFrameWorkDataComponent.CurrentClickedAdmobType = BaseUpgradeAdmob.Skill1;
        GameMain.GameEntry.MyAdmobComponent.OnClickedBaseUpgradeAdmobButton(this);
    }

    public void OnClickedSkill2AdmobButton()
    {
        GameMain.OtherFrameWorkDataComponent.CurrentClickedAdmobType = BaseUpgradeAdmob.Skill2;
        GameMain.GameEntry.MyAdmobComponent.OnClickedBaseUpgradeAdmobButton(this);
    }

    /// <summary>
    /// ORs the flag into the saved set, so discounts on several technologies add up until Hiding
    /// clears them. The redraw then shows the halved cost.
    /// </summary>
    public void ExcuteClickedDiscountUpgradeButton(BaseUpgradeAdmob admob)
    {
        GameMain.OtherFrameWorkDataComponent.BaseUpgradeAdmobType |= admob;
        RefreshTechnologyInformation();
    }




    public void OnClickedUpLockButton()
    {
        // Shows entry 17 of the tip settings with its type and display text.
        GameTipUIForm.Instance.ShowTip(BaseSystem.Instance.TipSettingList[17].type, BaseSystem.Instance.TipSettingList[17].display, 2);
    }

    /// <summary>
    /// Resets per-open state: no pending ad click, no unlock tips, and the viewed level snapped
    /// back to the current base level.
    /// </summary>
    public override void Display()
    {
        base.Display();
        this.lockLvTips.gameObject.SetActive(false);
        GameMain.OtherFrameWorkDataComponent.CurrentClickedAdmobType = BaseUpgradeAdmob.Null;
        m_goTop.SetActive(false);
        for (int i = 0; i < m_goUnlockBaseTip.Length; i++)
        {
            m_goUnlockBaseTip[i].SetActive(false);
        }
        m_index = BaseSystem.Instance.currentBaseLv;
    }

    public override void Hiding()
    {
        base.Hiding();
        // Clearing the flags here means a bought discount lasts only while the form stays open.
        GameMain.OtherFrameWorkDataComponent.BaseUpgradeAdmobType = BaseUpgradeAdmob.Null;
        GameMain.OtherFrameWorkDataComponent.CurrentClickedAdmobType = BaseUpgradeAdmob.Null;
        MainUIForm.Current.ShowOrHideTop = true;
    }

    /// <summary>
    /// Plays the open animation: the form scales from 0 to 1 over 0.25 s. In Skill state it shows
    /// the airship after that delay and slides the skill panel in or out, unless the upgrade button
    /// is showing.
    /// </summary>
    public void Init()
    {
        // The panels start off screen so the sequence can animate them into place.
        transform.localScale = Vector3.zero;
        skillView.transform.localPosition = skillPos2;
        countDowm.localPosition = countDowmPos2;
        Sequence s = DOTween.Sequence();
        s.Append(transform.DOScale(1, .25f));

        // 进入基地升级资格，按钮都显示出来。
        this.allBtn.SetActive(true);

        switch (state)
        {
            case ViewState.Skill:
                StartCoroutine(_SetAirship());
                if (!upgradeBtn.isActiveAndEnabled)
                {
                    s.Append(SkillViewTween(m_index == BaseSystem.Instance.currentBaseLv));
                }

                break;
            case ViewState.Landing:
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 播放动画，不要记在池子里，要不然回去了再打开还是上次关闭的动画状态
    /// </summary>
    public void ShowUpgradeEffect(int index)
    {
        // Turns off all three effects first, so only the chosen one (index 0 to 2) plays.
        for (int i = 0; i < 3; i++)
        {
            m_goEffects[i].SetActive(false);
        }
        // Effects are turned off and then started again by name, so StopCoroutine("ShowEffect")
        // can find it.
        StartCoroutine("ShowEffect", m_goEffects[index]);
    }

    /// <summary>
    /// Turns the effect off for one frame, so its particles restart from the beginning, and hides
    /// it again after 2 s.
    /// </summary>
    IEnumerator ShowEffect(GameObject go)
    {
        go.SetActive(false);
        yield return 0;
        go.SetActive(true);

        yield return new WaitForSeconds(2f);
        go.SetActive(false);
    }

    /// <summary>
    /// Handles vertical swipes that change the viewed level, keeps the countdown bar's right cap
    /// lined up, and in the editor lets the A key trigger an upgrade.
    /// </summary>
    void Update()
    {
        // While the base upgrade button is shown, level browsing is off.
        if (upgradeBtn.isActiveAndEnabled)
        {
            oldPos = newPos = null;
            return;
        }

        if (countDowm.gameObject.activeSelf)
        {
            // Keeps the right cap at the end of the scaled bar. At scale 0 it sits at -187.5, and
            // at scale 1 at 203.5.
            barRight.localPosition = new Vector3(391 * bar.localScale.x - 187.5f, 0);
        }

        #region 滑动事件
        if (m_index != 1 && !topBtn.gameObject.activeSelf)
        {
            topBtn.gameObject.SetActive(true);
        }
        else if (m_index == 1 && topBtn.gameObject.activeSelf)
        {
            topBtn.gameObject.SetActive(false);
        }

        if (Input.GetMouseButtonDown(0))
        {
            oldPos = Input.mousePosition;
        }
        if (Input.GetMouseButtonUp(0))
        {
            if (GuideManager.instance.IsGuiding)
            {
                return;
            }
            newPos = Input.mousePosition;
            if (newPos != null && oldPos != null)
            {
                // A swipe must travel more than a tenth of the screen height, in integer pixels;
                // on a 1920-pixel screen that is 192. Screen y grows upward, so a swipe up moves
                // to a higher level.
                if (newPos.Value.y - oldPos.Value.y > Screen.height / 10)
                {
                    if (m_index < BaseSystem.MaxBaseLevel)
                    {
                        m_index += 1;
                        BottomMove();
                    }
                }
                else if (newPos.Value.y - oldPos.Value.y < -(Screen.height / 10))
                {
                    // A swipe down stops at level 1 and at the current base level. The logic
                    // matches Top.
                    if (m_index == 1)
                        return;
                    if (m_index == BaseSystem.Instance.currentBaseLv)
                        return;
                    m_index -= 1;
                    if (m_index == 1)
                        TopMove();
                    else
                        BottomMove();
                }
            }
        }
        #endregion

        if (Input.GetKeyDown(KeyCode.A) && Application.isEditor)
        {
            UpGrade();
        }
    }
    #endregion


    /// <summary>
    /// Slides the skill panel out first if it is showing, then shrinks the form, and closes it only
    /// after both tweens have finished.
    /// </summary>
    void ReturnMainUI(GameObject gameObject)
    {
        Sequence s = DOTween.Sequence();
        if (skillView.activeSelf && !upgradeBtn.isActiveAndEnabled)
        {
            s.Append(SkillViewTween(false));
        }
        s.Append(transform.DOScale(0, .25f));
        s.AppendCallback(() =>
        {
            CloseUIForm();
        });
    }

    void UpGrade()
    {
        Debug.Log("升级基地");
        // Sends the current level; the upgrade itself is handled by listeners of BaseUpgrade. When
        // it finishes, BaseUpgradeComplete triggers LaterUpgradeReNewBar.
        EventMgr.Ins.DispatchCoreEvent(CoreEventId.BaseUpgrade, new object[] { BaseSystem.Instance.currentBaseLv });
    }
    /// <summary>
    /// Moves the view one level down, but not below the current base level. TopMove is used only on
    /// reaching level 1.
    /// </summary>
    void Top()
    {
        if (m_index == 1)
            return;
        if (m_index == BaseSystem.Instance.currentBaseLv)
        {
            return;
        }
        m_index -= 1;
        if (m_index == 1)
            TopMove();
        else
            BottomMove();
    }
    /// <summary>
    /// Moves the view one level up, up to MaxBaseLevel. It is off while the upgrade button is
    /// showing.
    /// </summary>
    void Bottom()
    {
        if (upgradeBtn.isActiveAndEnabled)
            return;
        if (m_index == BaseSystem.MaxBaseLevel)
            return;
        m_index += 1;
        BottomMove();
    }
    void Right()
    {
        Debug.Log("详情");
        OpenUIForm("BaseLvUIForm");
        // The detail form counts levels from zero, so the viewed level is passed minus one.
        BaseLvUIForm.Current?.Init(m_index - 1);
    }
    void Ad()
    {
        // Adds -30 to the base-upgrade timer.
        TimerCtrl.Instance.AddTimer(BaseSystem.BaseUpTimer, -30);
    }

    public void DelayPlaySound()
    {
        StartCoroutine("DelayBroadcast");
    }

    /// <summary>
    /// Waits 0.08 s, then broadcasts a sound event with id 10009.
    /// </summary>
    IEnumerator DelayBroadcast()
    {
        yield return new WaitForSeconds(0.08f);
        EventMgr.Ins.DispatchCoreEvent(CoreEventId.SoundBroadcast, new object[] { 10009 });
    }

    public void ShowLandingButton(bool value)
    {

        if (value)
        {
            landingBtn.gameObject.SetActive(true);
        }
        else
        {
            landingBtn.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Order matters: the level-up event must be processed before ShowBar and the redraw read the
    /// new levels.
    /// </summary>
    void UpdateBar(int id)
    {
        NotificationToSystemCenter(id);
        ShowBar(id);
        RefreshTechnologyInformation();  //刷新三个升级界面
    }

    /// <summary>
    /// Sets one bar's fill. A full bar hides its upgrade button and counts toward Full. It then
    /// recounts full bars among the first three to set how many stars show.
    /// </summary>
    void ShowBar(int index)
    {
        bars[index].fillAmount = TechnologyProgress(index);
        if (bars[index].fillAmount == 1.0f)
        {
            upBtns[index].gameObject.SetActive(false);
            Full();
        }

        int indexNum = 0;
        for (int i = 0; i != 3; ++i)
        {
            if (bars[i].fillAmount == 1.0f)
            {
                indexNum++;
            }
        }
        BaseEffectController.Instance.ShowOrHideStar(true, indexNum);
    }

    /// <summary>
    /// Recolors the upgrade buttons every frame with the same half-price rule as
    /// RefreshTechnologyInformation, so green and blue follow coin changes even without a redraw.
    /// </summary>
    void LateUpdate()
    {
        Dictionary<TechnologyType, TechnologyNode> currentTechnologies = TechnologySystem.Instance.TechnologySets;
        Dictionary<TechnologyType, TechnologyNode> nextTechnologies = TechnologySystem.Instance.NextTechnologySets;

        for (int i = 0; i < currentTechnologies.Count; i++)
        {
            // Dictionary keys are looked up as (TechnologyType)(i + 1), so the technologies must
            // be keyed 1 through Count, and the list fields must have at least Count entries.
            TechnologyType key = (TechnologyType)(i + 1);
            TechnologyNode value = currentTechnologies[key];
            TechnologyNode nextValue = nextTechnologies[key];
            double consume = nextValue.techNodeData.Consume;
            if ((GameMain.OtherFrameWorkDataComponent.BaseUpgradeAdmobType & BaseUpgradeAdmob.Skill0) != 0 &&
                i == 0)
            {
                consume = consume * 0.5f;
            }
            else if ((GameMain.OtherFrameWorkDataComponent.BaseUpgradeAdmobType & BaseUpgradeAdmob.Skill1) != 0 &&
                    i == 1)
            {
                consume = consume * 0.5f;
            }
            else if ((GameMain.OtherFrameWorkDataComponent.BaseUpgradeAdmobType & BaseUpgradeAdmob.Skill2) != 0 &&
                    i == 2)
            {
                consume = consume * 0.5f;
            }
            string money = Unit2String.UnitToString(consume, Unit2String.UType(nextValue.techNodeData.IncomeUnit));

            bool canUpgrade = GameMain.GameEntry.OtherData.CompareCoin(money);

            if (!canUpgrade)
            {
                //金额不够
                upBtns[i].GetComponent<Image>().sprite = GameMain.GameEntry.OtherData.GetSpriteFromAsset(GameMain.GameEntry.OtherData["ui_shop_button_blue"]);
            }
            else
            {
                //金额够
                upBtns[i].GetComponent<Image>().sprite = GameMain.GameEntry.OtherData.GetSpriteFromAsset(GameMain.GameEntry.OtherData["ui_shop_button_green"]);
            }
        }
    }

    /// <summary>
    /// Rebuilds each technology's level, current buff, next buff, cost and button color from the
    /// current and next-level sets. A discounted cost is halved: a 2000 cost shows 1000, and that
    /// technology's discount marker is turned on.
    /// </summary>
    void RefreshTechnologyInformation()
    {
        // Hides every discount marker first; the loop turns back on only those whose flag is set.
        if (BaseAdmobController.Instance != null)
        {
            for (int i = 0; i < BaseAdmobController.Instance.m_goDiscounts.Length; i++)
            {
                BaseAdmobController.Instance.m_goDiscounts[i].SetActive(false);
            }
        }

        // The next-level sets must be recomputed before reading costs, or the costs would be from
        // the previous level.
        TechnologySystem.Instance?.UpdateNextLevelTechnologySysConfiguration();

        Dictionary<TechnologyType, TechnologyNode> currentTechnologies = TechnologySystem.Instance.TechnologySets;
        Dictionary<TechnologyType, TechnologyNode> nextTechnologies = TechnologySystem.Instance.NextTechnologySets;

        for (int i = 0; i < currentTechnologies.Count; i++)
        {
            TechnologyType key = (TechnologyType)(i + 1);
            TechnologyNode value = currentTechnologies[key];
            TechnologyNode nextValue = nextTechnologies[key];
            double consume = nextValue.techNodeData.Consume;
            if ((GameMain.OtherFrameWorkDataComponent.BaseUpgradeAdmobType & BaseUpgradeAdmob.Skill0) != 0 &&
                i == 0)
            {
                consume = consume * 0.5f;
                if (BaseAdmobController.Instance != null)
                {
                    BaseAdmobController.Instance.m_goDiscounts[0].SetActive(true);
                }
            }
            else if ((GameMain.OtherFrameWorkDataComponent.BaseUpgradeAdmobType & BaseUpgradeAdmob.Skill1) != 0 &&
                    i == 1)
            {
                consume = consume * 0.5f;
                if (BaseAdmobController.Instance != null)
                {
                    BaseAdmobController.Instance.m_goDiscounts[1].SetActive(true);
                }
            }
            else if ((GameMain.OtherFrameWorkDataComponent.BaseUpgradeAdmobType & BaseUpgradeAdmob.Skill2) != 0 &&
                    i == 2)
            {
                consume = consume * 0.5f;
                if (BaseAdmobController.Instance != null)
                {
                    BaseAdmobController.Instance.m_goDiscounts[2].SetActive(true);
                }
            }
            string money = Unit2String.UnitToString(consume, Unit2String.UType(nextValue.techNodeData.IncomeUnit));

            names[i].text = value.techNodeData.Level.ToString();
            m_goArrows[i].SetActive(true);
            // Level 0 has no row in the buff table, so it shows a flat 0.
            if (value.techNodeData.Level == 0)
            {
                skill[i].text = "0";
            }
            else
            {
                int x = value.techNodeData.Level;
                // The buff table is one flat list of 21 rows per technology; row x + 21*i is
                // level x of technology i, so level 3 of technology 1 reads row 24.
                skill[i].text = ((TechnologySystem.Instance.TechDataConfigInfo[x + 21 * i].Buff) / 100).ToString() + "%" + (value.techNodeData.Level == TechnologySystem.MaxLevel ? "%" : "");
            }

            // At the maximum level there is no next buff, so the next-buff text is cleared and the
            // arrow hidden.
            if (value.techNodeData.Level < TechnologySystem.MaxLevel)
            {
                // nextValue is the next level's node, so this buff text is the one the upgrade
                // gives.
                m_txtBuffs1[i].text = ((nextValue.techNodeData.Buff) / 100f).ToString("0") + "%";
            }
            else
            {
                m_txtBuffs1[i].text = "";
                m_goArrows[i].SetActive(false);
            }

            bool canUpgrade = GameMain.GameEntry.OtherData.CompareCoin(money);

            if (!canUpgrade)
            {
                //金额不够
                upBtns[i].GetComponent<Image>().sprite = GameMain.GameEntry.OtherData.GetSpriteFromAsset(GameMain.GameEntry.OtherData["ui_shop_button_blue"]);
                Debug.Log("买不起 " + money);
            }
            else
            {
                //金额够
                upBtns[i].GetComponent<Image>().sprite = GameMain.GameEntry.OtherData.GetSpriteFromAsset(GameMain.GameEntry.OtherData["ui_shop_button_green"]);
            }
            // The money string is converted again here for the cost label; CompareCoin above uses
            // the unconverted string.
            costText[i].text = Unit2String.StringToUnit(money);
            // The main form's income and money displays are refreshed once for each technology.
            MainUIForm.Current.UpdateIncomeInfo();
            MainUIForm.Current.UpdateMoney();
        }
    }

    /// <summary>
    /// 升级基地后更新科技读条
    /// </summary>
    public void LaterUpgradeReNewBar(CoreEvent coreEvent)
    {
        //一开始三个科技的数量
        Debug.Log("升级基地后更新科技读条");
        // Runs on BaseUpgradeComplete. It snaps the view to the new base level, redraws every bar
        // against the new limit, shows the upgrade buttons again, and switches back from the
        // upgrade button to the skill panel.
        var technologyCount = TechnologySystem.Instance.TechnologySets.Keys.Count;
        m_index = BaseSystem.Instance.currentBaseLv;
        for (int i = 0; i < technologyCount; i++)
        {
            ShowBar(i);
            upBtns[i].gameObject.SetActive(true);
        }
        // Reset after the ShowBar calls, so full bars counted during the redraw do not carry over
        // to the new level.
        this.fullCount = 0;
        this.upLock.SetActive(true);
        this.upgradeBtn.gameObject.SetActive(false);
        this.skillView.SetActive(true);
        // costText[3] is the base upgrade cost label; indices 0 to 2 belong to the technologies.
        string costTemp = Unit2String.UnitToString(BaseSystem.Instance.baseSysData.Consume, Unit2String.UType(BaseSystem.Instance.baseSysData.CoinUnit));
        costText[3].text = Unit2String.StringToUnit(costTemp);
    }


    /// <summary>
    /// Technology ids in the UI are zero-based, while the enum keys start at 1, hence id + 1 in
    /// both the lookup and the event.
    /// </summary>
    void NotificationToSystemCenter(int id)
    {
        int _level = TechnologySystem.Instance.TechnologySets[(TechnologyType)(id + 1)].techNodeData.Level;
        object[] parameters = { (TechnologyType)(id + 1), _level };
        EventMgr.Ins.DispatchCoreEvent(CoreEventId.TechnologyLevelUp, parameters);
        MainUIForm.Current?.UpdateMoney();
    }

    /// <summary>
    /// Fill is based on how far a technology is below the current limit, in steps of one fifth.
    /// With limit 10 and level 7 it is 1 - 3/5 = 0.4, and at the limit it is exactly 1.
    /// </summary>
    float TechnologyProgress(int type)
    {
        Debug.Log("科技类型   " + type);
        float current = BaseSystem.Instance.currentTechnologiesLevel[type];
        float target = BaseSystem.Instance.currentTechLevelLimit;
        return 1.0f - (target - current) / 5.0f;
    }

    /// <summary>
    /// Counts bars that reached full. On the third, below the max base level it replaces the skill
    /// panel with the base upgrade button; at max level it keeps the skill panel with the lock
    /// shown.
    /// </summary>
    void Full()
    {
        fullCount++;
        if (fullCount == 3)
        {
            if (BaseSystem.Instance.baseSysData.BaseLevel < BaseSystem.MaxBaseLevel)
            {
                upLock.SetActive(false);
                this.upgradeBtn.gameObject.SetActive(true);
                skillView.SetActive(false);
            }
            else
            {
                this.upLock.SetActive(true);
                this.upgradeBtn.gameObject.SetActive(false);
                skillView.SetActive(true);
            }
        }
        string costTemp = Unit2String.UnitToString(BaseSystem.Instance.baseSysData.Consume, Unit2String.UType(BaseSystem.Instance.baseSysData.CoinUnit));
        costText[3].text = Unit2String.StringToUnit(costTemp);
    }

    /// <summary>
    /// true slides the skill panel on screen. false slides it off and deactivates it only when the
    /// tween completes, so it stays visible during the move. Callers may append the returned tween
    /// to a sequence.
    /// </summary>
    public Tween SkillViewTween(bool flag)
    {
        if (flag)
        {
            skillView.SetActive(true);
            if (BaseSystem.Instance.currentBaseLv == BaseSystem.MaxBaseLevel)
            {
                m_goDown?.SetActive(false);
            }
            return skillView.transform.DOLocalMove(skillPos1, .25f);
        }
        return skillView.transform.DOLocalMove(skillPos2, .25f).OnComplete(() =>
        {
            skillView.SetActive(false);
        });
    }

    /// <summary>
    /// Used on returning to level 1. It refreshes the detail form, hides the unlock tips, and shows
    /// the level panel. The lock tip shrinks, then the airship changes, and the callback hides the
    /// tip.
    /// </summary>
    void TopMove()
    {
        Debug.LogFormat("TopMove    {0}", m_index);
        BaseLvUIForm.Current?.UpdateUIForm(m_index - 1);

        for (int i = 0; i < m_goUnlockBaseTip.Length; i++)
        {
            m_goUnlockBaseTip[i].SetActive(false);
        }
        if (m_index == BaseSystem.Instance.currentBaseLv)
        {
            Debug.Log("--------------------------");
        }

        m_goTop.SetActive(false);
        m_goBaselv.SetActive(true);

        switch (state)
        {
            case ViewState.Skill:
                lockLvTips.DOScale(0, .25f);
                SetAirship(() => {
                    SkillViewTween(m_index == BaseSystem.Instance.currentBaseLv);
                    if (lockLvTips.gameObject.activeSelf)
                    {
                        lockLvTips.gameObject.SetActive(false);
                    }
                });
                break;
            case ViewState.Landing:
                lockLvTips.DOScale(0, .25f);
                SetAirship(() => {
                    if (lockLvTips.gameObject.activeSelf)
                    {
                        lockLvTips.gameObject.SetActive(false);
                    }
                });
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Used for any level other than 1. It updates the label, the detail form and the up and down
    /// arrows. Above the current base level it shows the unlock tip for that level in place of the
    /// level panel.
    /// </summary>
    void BottomMove()
    {
        lvText.text = "LV:" + m_index;
        lockLvTips.localScale = Vector3.zero;
        Debug.LogFormat("BottomMove {0}", m_index);
        BaseLvUIForm.Current?.UpdateUIForm(m_index - 1);
        // The down arrow hides at the top level, and the top arrow hides at the current base
        // level, where Top would do nothing.
        m_goDown?.SetActive(m_index != BaseSystem.MaxBaseLevel);
        m_goTop?.SetActive(m_index != BaseSystem.Instance.currentBaseLv);

        for (int i = 0; i < m_goUnlockBaseTip.Length; i++)
        {
            m_goUnlockBaseTip[i].SetActive(false);
        }

        // The tips array is indexed from level 2: viewing level 3 shows m_goUnlockBaseTip[1].
        if (m_index > BaseSystem.Instance.currentBaseLv)
        {
            if (BaseLvUIForm.Current != null && BaseLvUIForm.Current.isActiveAndEnabled)
            {
                BaseLvUIForm.Current?.Close();
            }

            m_goBaselv.SetActive(false);
            //显示具体基地要解锁的功能
            m_goUnlockBaseTip[m_index - 2].SetActive(true);
        }
        else
        {
            // This branch covers viewed levels at or below the current base level.
            m_goBaselv.SetActive(true); //如果解锁一级基地就显示科技科技面板
        }

        switch (state)
        {
            case ViewState.Skill:
                // The skill panel is only on screen when viewing the current base level.
                SkillViewTween(m_index == BaseSystem.Instance.currentBaseLv);
                SetAirship(() => {
                    OnTriggerLvTips();
                });
                break;
            case ViewState.Landing:
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Shows and grows the lock tip only for levels above the current base level.
    /// </summary>
    void OnTriggerLvTips()
    {
        if (m_index <= BaseSystem.Instance.currentBaseLv)
        {
            lockLvTips.gameObject.SetActive(false);
        }

        else
        {
            lockLvTips.gameObject.SetActive(true);
            lockLvTips.DOScale(1, .25f);
        }
    }

    /// <summary>
    /// Undoes OnEnable: it gives the 3D view back to the main form and turns off the effects, stars
    /// and upgrade effects.
    /// </summary>
    private void OnDisable()
    {
        threeDUI.gameObject.SetActive(false);
        _camera.transform.parent.Find("MainUIForm3DUI").gameObject.SetActive(true);
        BaseEffectController.Instance?.ShowOrHideEffect0(false);
        BaseEffectController.Instance?.ShowOrHideStar(false, 0);
        for (int i = 0; i < 3; i++)
        {
            m_goEffects[i].SetActive(false);
        }
    }

    /// <summary>
    /// Tries airship_001 to airship_004 from the loaded assets. Each one found is placed two units
    /// above the showShip parent, put on the UI layer, and hidden.
    /// </summary>
    void InitAirShip()
    {
        for (int i = 0; i < 4; i++)
        {

            var airshipName = $"airship_00{i + 1}";
            if (GameMain.GameEntry.OtherData[airshipName] != null)
            {
                GameObject airship = Instantiate(GameMain.GameEntry.OtherData[airshipName] as GameObject);
                airship.transform.SetParent(showShip.transform.parent);
                airship.transform.localPosition = Vector3.up * 2;
                airship.transform.localRotation = Quaternion.identity;
                airship.layer = LayerMask.NameToLayer("UI");
                AirShips.Add(airship);
                airship.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Waits 0.25 s, the length of the open scale tween, before showing the airship.
    /// </summary>
    IEnumerator _SetAirship()
    {
        yield return new WaitForSeconds(0.25f);
        SetAirship();
    }

    /// <summary>
    /// 设置航天器
    /// </summary>
    public void SetAirship(Action action = null)
    {
        // Grows the ship for the viewed level from zero to its own scale and hides the others. The
        // callback runs once for each ship it hides, so with none visible before the call it does
        // not run.
        Debug.LogFormat("显示飞船等级：{0}", m_index);

        //m_index代表显示的基地等级，据此隐藏或显示航天器
        if (m_index <= BaseSystem.MaxBaseLevel)
        {
            for (int i = 0; i < AirShips.Count; i++)
            {
                if (i + 1 == m_index)
                {
                    Vector3 scale = AirShips[i].transform.localScale;
                    AirShips[i].transform.localScale = Vector3.zero;
                    AirShips[i].SetActive(true);
                    // The scale is read before zeroing so the tween knows the size to return to.
                    Tween _tween = AirShips[i].transform.DOScale(scale, 0.25f);
                    _tween.OnComplete(() => {
                        _tween.Kill();
                    });
                }
                else
                {
                    if (AirShips[i].activeInHierarchy)
                    {
                        AirShips[i].SetActive(false);
                        action?.Invoke();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Paired with the removal in OnDestroy, so the event system does not call back into a
    /// destroyed form.
    /// </summary>
    private void AddEventListener()
    {
        EventMgr.Ins.AddEventListener(CoreEventId.BaseUpgradeComplete, LaterUpgradeReNewBar);
    }

    private void OnDestroy()
    {
        EventMgr.Ins.RemoveEventListener(CoreEventId.BaseUpgradeComplete, LaterUpgradeReNewBar);
    }

}
