using GameMain;
using UnityEngine.UI;

/// <summary>
/// Details of one base level: its upgrade cost and time.
/// </summary>
public class BaseLvUIForm : PanelUIForm<BaseLvUIForm>
{
    public Text m_txtLv;
    public Text m_txtCost;
    public Text m_txtTime;

    public void Init(int index)
    {
        UpdateUIForm(index);
    }

    /// <summary>
    /// Shows base level index + 1.
    /// </summary>
    public void UpdateUIForm(int index)
    {
        BaseSystem.BaseSysData data = BaseSystem.Instance.baseSysDatas[index];
        m_txtLv.text = "LV:" + data.BaseLevel;
        m_txtCost.text = Unit2String.StringToUnit(Unit2String.UnitToString(data.Consume, Unit2String.UType(data.CoinUnit)));
        m_txtTime.text = GameEntry.OtherData.GetHMSTime(data.UpgradeTime);
    }

    public void Close()
    {
        CloseUIForm();
    }
}
