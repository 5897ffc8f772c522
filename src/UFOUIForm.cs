/*
 * Runs the UFO reward popup: an intro animation, then a choice between paying by ad or by
 * diamonds, then granting the reward. OpenThisUIForm clears the static m_random and shows the
 * form, and Display pauses the UFO cooldown and hides all reward visuals. InitData then starts the
 * StartShowUFOUIForm coroutine, which records m_random and fades the mask and tip. It then scales
 * in the reward panel and either rolls a random reward from 0 to 4 or shows a car. A claim through
 * ExcuteAdmob or OnClickedDiamondButton calls GetReward, which reads m_random and random, and then
 * closes the form. Hiding lifts the pause and may spawn a speed effect.
 */
using GameMain;
using SUIFW;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UFOUIForm : BaseUIForm
{
    public CanvasGroup m_cgMask;
    public CanvasGroup m_cgTip;
    public Button m_btnFreeGetAdmob;
    public Button m_btnDiamond;
    public Button m_btnClose;

    public GameObject[] m_goRewards;
    public GameObject m_goRewardEffect;

    public Text m_txtDiamond;

    public GameObject m_goGetRewardPanel;
    public GameObject m_goBottomMask;

    public Text m_txtMaxCarIcome;

    public int random;
    public bool m_showSpeed;

    public Image m_imageCar;
    public Text m_txtCarLv;

    /// <summary>
    /// Only the first instance to wake is stored here. Later instances leave it unchanged.
    /// </summary>
    public static UFOUIForm Instance { get; private set; }
    /// <summary>
    /// The value is null until the coroutine starts. True means a random reward and false means a
    /// car box. While it is null, GetReward grants nothing and only refreshes the money display.
    /// </summary>
    public static bool? m_random;
    public static void OpenThisUIForm()
    {
        m_random = null;
        UIManager.GetInstance().ShowUIForms(nameof(UFOUIForm));
    }
    public static void CloseThisUIForm()
    {
        UIManager.GetInstance().CloseUIForms(nameof(UFOUIForm));
    }

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        m_btnFreeGetAdmob.onClick.AddListener(OnClickedFreeGetAdmobButton);
        m_btnDiamond.onClick.AddListener(OnClickedDiamondButton);
        m_btnClose.onClick.AddListener(OnClickedCloseButton);


    }
    /// <summary>
    /// random is reset to -1 so that no reward case in ExcuteAdmob, OnClickedDiamondButton or
    /// GetReward can match until RandomReward rolls a new one.
    /// </summary>
    public override void Display()
    {
        base.Display();
        GameEntry.OtherData.PauseUFOCD = true;
        random = -1;
        m_imageCar.gameObject.SetActive(false);
        m_goRewardEffect.SetActive(false);
        m_goGetRewardPanel.SetActive(false);
        m_cgMask.gameObject.SetActive(true);
        m_goBottomMask.SetActive(true);
        for (int i = 0; i < m_goRewards.Length; i++)
        {
            m_goRewards[i].SetActive(false);
        }
    }

    public void InitData(bool random = true)
    {
        // The coroutine is stopped and started by its string name, so calling InitData twice
        // restarts the sequence instead of running two copies at once.
        StopCoroutine("StartShowUFOUIForm");
        StartCoroutine("StartShowUFOUIForm", random);
    }

    public override void Hiding()
    {
        base.Hiding();
        // m_showSpeed is set only by a claim of reward 2 or 3. It is cleared here, and the effect
        // prefab stored under "SpeedEffectAnimation" is spawned only if PropSpeedEffect.m_enable
        // is false and the prefab exists.
        if (m_showSpeed)
        {
            m_showSpeed = false;
            if (!PropSpeedEffect.m_enable)
            {
                var go = GameEntry.OtherData["SpeedEffectAnimation"] as GameObject;
                if (go != null)
                {
                    GameObject.Instantiate(go);
                }
            }
        }
        // This undoes the pause set in Display, so the UFO cooldown runs only while the form is
        // hidden.
        GameEntry.OtherData.PauseUFOCD = false;
    }

    IEnumerator StartShowUFOUIForm(bool random = true)
    {
        m_random = random;
        m_cgMask.gameObject.SetActive(true);
        m_goBottomMask.SetActive(true);
        var time = 1f;
        var percent = 0f;
        var startTime = Time.time;
        // Each phase is driven by Time.time and waits one frame per step. The phases add up to
        // about 6.7 s: a 1 s mask fade, a 2 s tip fade-in, a 2.5 s hold, a 1 s fade-out and a 0.2
        // s panel scale-up. The loop's last step can push percent slightly past 1.
        while (percent <= 1)
        {
            percent = (Time.time - startTime) / time;
            m_cgMask.alpha = percent;
            yield return 0;
        }
        percent = 0f;
        time = 2;
        startTime = Time.time;
        m_cgTip.gameObject.SetActive(true);
        while (percent <= 1)
        {
            percent = (Time.time - startTime) / time;
            m_cgTip.alpha = percent;
            yield return 0;
        }

        yield return new WaitForSeconds(2.5f);

        time = 1;
        percent = 0f;
        startTime = Time.time;
        while (percent <= 1)
        {
            percent = (Time.time - startTime) / time;
            m_cgTip.alpha = 1 - percent;
            yield return 0;
        }
        m_cgTip.gameObject.SetActive(false);

        m_goGetRewardPanel.SetActive(true);
        time = 0.2f;
        percent = 0f;
        startTime = Time.time;
        while (percent <= 1)
        {
            percent = (Time.time - startTime) / time;

            // Vector3.Lerp clamps percent to the range 0 to 1, so the last step leaves the panel
            // at exactly full scale.
            m_goGetRewardPanel.transform.localScale = Vector3.Lerp(Vector3.zero, Vector3.one, percent);
            yield return 0;
        }

        m_goBottomMask.SetActive(false);

        if (random)
        {
            RandomReward();
        }
        else
        {
            m_imageCar.gameObject.SetActive(true);
            // The car shown is 4 levels below the highest owned car. For example, a maximum level
            // of 10 shows "LV:6" and looks up the sprite under the key "6".
            m_imageCar.sprite = GameEntry.OtherData.GetSpriteFromAsset(GameEntry.OtherData[$"{ArchiveManager.CarCurrentMaxLv - 4}"]);
            m_txtCarLv.text = $"LV:{ArchiveManager.CarCurrentMaxLv - 4}";
            m_goRewardEffect.SetActive(true);
        }
    }

    /// <summary>
    /// In the editor the reward is granted right away and no ad request is sent.
    /// </summary>
    public void OnClickedFreeGetAdmobButton()
    {
        // In the editor the ad step is skipped and the reward is granted straight away.
        if (Application.isEditor)
        {
            ExcuteAdmob();
            return;
        }
        GameEntry.MyAdmobComponent.OnClickedRewardBasedVideoAdmobUFOButton(this);
    }

    public void ExcuteAdmob()
    {
        // Only rewards 2 and 3 set m_showSpeed, which makes Hiding spawn the speed effect after
        // CloseUIForm. A car-box claim never sets it.
        if (m_random == true)
        {
            switch (random)
            {
                case 0:
                case 1:
                case 4:
                    break;
                case 2:
                    m_showSpeed = true;
                    break;
                case 3:
                    m_showSpeed = true;
                    break;
            }
        }

        GetReward();
        CloseUIForm();
    }

    /// <summary>
    /// m_showSpeed is set only when the diamonds can pay for the reward.
    /// </summary>
    public void OnClickedDiamondButton()
    {
        // If diamonds are short, the switch gets -1, so no case runs. For example, with 2 diamonds
        // nothing happens and the form stays open.
        switch (ArchiveManager.Diamonds >= 3 ? random : -1)
        {
            case 2:
                m_showSpeed = true;
                break;
            case 3:
                m_showSpeed = true;
                break;
            case 0:
            case 1:
            case 4:
                break;
        }

        if (ArchiveManager.Diamonds >= 3)
        {
            ArchiveManager.Diamonds -= 3;

            MainUIForm.Current?.UpdateMoney();

            GetReward();

            CloseUIForm();
        }
    }

    public void OnClickedCloseButton()
    {
        CloseUIForm();
    }

    public void RandomReward()
    {
        m_goRewardEffect.SetActive(true);
        // The int overload of Random.Range excludes its upper bound and returns 0 to 4, so
        // m_goRewards needs at least 5 entries.
        random = Random.Range(0, 5);
        m_goRewards[random].SetActive(true);
        if (random == 4)
        {
            // The 15 shown here must match the 15 diamonds that GetReward grants for case 4.
            var txt = CustomParseLanguage.GetLanguage("Congratulations on getting {0} diamonds");
            txt = string.Format(txt, 15);
            m_txtDiamond.text = txt;
        }
    }
    public void GetReward()
    {
        if (m_random.HasValue)
        {
            if (m_random.Value)
            {
                switch (random)
                {
                    case 0:
                        // The amount is 4 × 60 × 60 = 14400 seconds of timed income, added to the
                        // current coin total.
                        ArchiveManager.Coin = CalculatorUtil.Addition(ArchiveManager.Coin, TimePropManager.Instance.TimePropIncome(4 * 60 * 60, false));
                        GetAnimationManager.instance.GetCoinAnimation();
                        break;
                    case 1:
                        // 5 minutes of timed income.
                        ArchiveManager.Coin = CalculatorUtil.Addition(ArchiveManager.Coin, TimePropManager.Instance.TimePropIncome(5 * 60, false));
                        GetAnimationManager.instance.GetCoinAnimation();
                        break;
                    case 2:
                        // Reward 2 extends the x2 speed countdown by props[0].time, and reward 3
                        // extends the x3 income countdown by props[1].time.
                        GameEntry.OtherData.AddX2SpeedCountDownTime(GameControl.Instance.props[0].time);
                        break;
                    case 3:
                        GameEntry.OtherData.AddX3IncomeCountDownTime(GameControl.Instance.props[1].time);
                        break;
                    case 4:
                        ArchiveManager.Diamonds += 15;
                        GetAnimationManager.instance.GetDiamondAnimation();
                        break;
                }
            }
            else
            {
                // With m_random false, no random roll happened, and a car box is handed out
                // through UFOEnter.
                UFOEnter.Instance.StartGiveCarBox();
            }
        }

        // This refresh runs on every call, including when m_random is null.
        MainUIForm.Current?.UpdateMoney();
    }
}
