/*
 * Shows the super mine's result. IsShow reads whether the panel is active, and
 * SetSuperMineResultPanel toggles the panel and fills in the income in short form (for example
 * "1234567" as "1.23M") and the count.
 */
using SUIFW;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The super mine's result panel with its income and count.
/// </summary>
public class SuperMineResultUIForm : BaseUIForm
{
    public static SuperMineResultUIForm Instance { get; private set; }

    public Transform m_tfPanel;
    public Text m_txtIncome;
    public Text m_txtCount;

    private void Awake()
    {
        Instance = this;
    }

    public bool IsShow
    {
        get { return m_tfPanel.gameObject.activeSelf; }
    }

    public void SetSuperMineResultPanel(bool show, string income, int count)
    {
        m_tfPanel.gameObject.SetActive(show);
        m_txtIncome.text = Unit2String.StringToUnit(income);
        m_txtCount.text = count.ToString();
    }
}
