using System.Collections;
using SUIFW;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A short tip over the screen.
/// </summary>
public class GameTipUIForm : BaseUIForm
{
    public static GameTipUIForm Instance { get; private set; }

    public GameObject m_goTip;
    public Text m_txtTip;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Shows the tip's text for that many seconds.
    /// </summary>
    public void ShowTip(int type, string display, float seconds)
    {
        Debug.Log($"tip {type}: {display}");
        StopCoroutine("HideTip");
        m_txtTip.text = display;
        m_goTip.SetActive(true);
        StartCoroutine("HideTip", seconds);
    }

    IEnumerator HideTip(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        m_goTip.SetActive(false);
    }
}
