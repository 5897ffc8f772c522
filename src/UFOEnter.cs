using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The saucer that flies over the mine for a while; tapping it opens its reward popup.
/// </summary>
public class UFOEnter : MonoBehaviour
{
    public static UFOEnter Instance { get; private set; }

    public Button m_btnUFO;

    /// <summary>
    /// True while the saucer is on screen.
    /// </summary>
    public bool ExcuteUFOEnterCD { get; private set; }

    private void Awake()
    {
        Instance = this;
        m_btnUFO.onClick.AddListener(OnClickedUFO);
    }

    public void StartCountDown(float seconds)
    {
        StopCoroutine("UFOCountDown");
        StartCoroutine("UFOCountDown", seconds);
    }

    IEnumerator UFOCountDown(float seconds)
    {
        ExcuteUFOEnterCD = true;
        m_btnUFO.gameObject.SetActive(true);
        yield return new WaitForSeconds(seconds);
        HideUFO();
    }

    void HideUFO()
    {
        StopCoroutine("UFOCountDown");
        ExcuteUFOEnterCD = false;
        m_btnUFO.gameObject.SetActive(false);
    }

    /// <summary>
    /// A coin toss picks a random reward or the car reward.
    /// </summary>
    void OnClickedUFO()
    {
        HideUFO();
        UFOUIForm.OpenThisUIForm();
        UFOUIForm.Instance.InitData(Random.value > 0.5f);
    }

    /// <summary>
    /// Gives the player a car four levels below the highest.
    /// </summary>
    public void StartGiveCarBox()
    {
        ArchiveManager.AddCar(ArchiveManager.CarCurrentMaxLv - 4);
    }
}
