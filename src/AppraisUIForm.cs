/*
 * Opens and closes itself by name through UIManager. Awake records Instance and wires both
 * buttons; the rate button asks the store for a rating, marks HasStoreAppraise so the game knows
 * it was done, and closes the form.
 */
using GameMain;
using SUIFW;
using UnityEngine.UI;

/// <summary>
/// Asks the player to rate the game in the store.
/// </summary>
public class AppraisUIForm : BaseUIForm
{
    public static AppraisUIForm Instance { get; private set; }

    public Button m_btnAppraise;
    public Button m_btnClose;

    public static void OpenThisUIForm()
    {
        UIManager.GetInstance().ShowUIForms(nameof(AppraisUIForm));
    }

    public static void CloseThisUIForm()
    {
        UIManager.GetInstance().CloseUIForms(nameof(AppraisUIForm));
    }

    private void Awake()
    {
        Instance = this;
        m_btnAppraise.onClick.AddListener(OnClickedAppraiseButton);
        m_btnClose.onClick.AddListener(CloseUIForm);
    }

    void OnClickedAppraiseButton()
    {
        GameEntry.OtherData.ExcuteAppStoreAppraise();
        GameEntry.OtherData.HasStoreAppraise = true;
        CloseUIForm();
    }
}
