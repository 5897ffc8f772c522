using UnityEngine;

/// <summary>
/// The speed effect; m_enable is true while one plays.
/// </summary>
public class PropSpeedEffect : MonoBehaviour
{
    public static bool m_enable;

    private void OnEnable()
    {
        m_enable = true;
    }

    private void OnDisable()
    {
        m_enable = false;
    }
}
