using UnityEngine;

/// <summary>
/// The base's glow and the stars of its full technologies.
/// </summary>
public class BaseEffectController : MonoBehaviour
{
    public static BaseEffectController Instance { get; private set; }

    public GameObject m_goEffect0;
    public GameObject[] m_goStars;

    private void Awake()
    {
        Instance = this;
    }

    public void ShowOrHideEffect0(bool show)
    {
        m_goEffect0.SetActive(show);
    }

    /// <summary>
    /// Shows the first count stars, or none.
    /// </summary>
    public void ShowOrHideStar(bool show, int count)
    {
        for (int i = 0; i < m_goStars.Length; i++)
        {
            m_goStars[i].SetActive(show && i < count);
        }
    }
}
