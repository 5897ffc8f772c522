using System.Collections;
using System.Numerics;
using GameMain;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main screen: coins, diamonds, income per second, the boss tip and the base button.
/// </summary>
public class MainUIForm : PanelUIForm<MainUIForm>
{
    public GameObject m_goTop;
    public Text m_txtCoin;
    public Text m_txtDiamond;
    public Text m_txtIncome;
    public Button m_btnBase;
    public GameObject m_goBossTip;
    public RenderTexture renderTexture;

    /// <summary>
    /// Income per second as a whole number.
    /// </summary>
    public string rev = "0";

    public bool ShowOrHideTop
    {
        set { m_goTop.SetActive(value); }
    }

    private void Start()
    {
        UtilsUGUI.SetOnClick(m_btnBase.gameObject, OnClickedBaseButton);
        UpdateMoney();
        UpdateIncomeInfo();
    }

    public void UpdateMoney()
    {
        m_txtCoin.text = Unit2String.StringToUnit(ArchiveManager.Coin);
        m_txtDiamond.text = ArchiveManager.Diamonds.ToString();
    }

    /// <summary>
    /// rev is the top car's income times the ProductRatio multiplier, three times that during the
    /// income boost.
    /// </summary>
    public void UpdateIncomeInfo()
    {
        double ratio = 0, next = 0;
        GameEntry.OtherData.GetIncomeInfo(ref ratio, ref next);
        BigInteger income = BigInteger.Parse(GameEntry.OtherData.GetMaxCarIncome());
        income = income * new BigInteger(System.Math.Round(ratio * 10000)) / 10000;
        if (GameEntry.OtherData.ThreeIncome)
        {
            income *= 3;
        }
        rev = income.ToString();
        m_txtIncome.text = Unit2String.StringToUnit(rev) + "/s";
    }

    public void ShowBossComingTip()
    {
        StopCoroutine("BossComingTip");
        StartCoroutine("BossComingTip");
    }

    IEnumerator BossComingTip()
    {
        m_goBossTip.SetActive(true);
        yield return new WaitForSeconds(3f);
        m_goBossTip.SetActive(false);
    }

    void OnClickedBaseButton(GameObject go)
    {
        if (GameEntry.OtherData.TriggerUIAdmobCD && UnlockManager.Interstitial() && GameEntry.OtherData.TryOpenInterstitialAdmob(go))
        {
            GameEntry.OtherData.TriggerUIAdmobCD = false;
        }
        ShowOrHideTop = false;
        OpenUIForm(nameof(BaseViewUIForm));
        BaseViewUIForm.Current.Init();
    }
}
