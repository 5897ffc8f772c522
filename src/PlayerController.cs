using UnityEngine;

public enum PlayType
{
    One,
    Two
}

/// <summary>
/// The player's ship in a boss scene.
/// </summary>
public class PlayerController : MonoBehaviour
{
    public static PlayerController Instance { get; private set; }

    /// <summary>
    /// True from the boss scene's load until the battle ends.
    /// </summary>
    public static bool InBossScene;

    public static PlayType CurrentPlayType;

    public float m_hp = 20f;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// At 0 HP the battle is lost.
    /// </summary>
    public void OnHit(float damage)
    {
        if (m_hp <= 0f)
        {
            return;
        }
        m_hp = System.Math.Max(m_hp - damage, 0f);
        if (m_hp == 0f)
        {
            BossBattleUIForm.Current.EndBattle(false);
        }
    }
}
