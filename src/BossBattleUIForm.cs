using GameMain;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The boss scene's screen: the boss's HP bar and the marker on its weak spot. The boss's death, or
/// the player's, ends the battle.
/// </summary>
public class BossBattleUIForm : PanelUIForm<BossBattleUIForm>
{
    public BossController m_boss;
    public Image m_imgBar1;
    public GameObject m_goTip;

    protected override void Awake()
    {
        base.Awake();
        m_boss.OnHPChanged += OnBossHPChanged;
    }

    public void SetBar1Data(float ratio)
    {
        m_imgBar1.fillAmount = ratio;
    }

    public void ShowTip(GameObject go)
    {
        m_goTip.transform.position = go.transform.position;
        m_goTip.SetActive(true);
    }

    public void HideTip()
    {
        m_goTip.SetActive(false);
    }

    void OnBossHPChanged(bool alive, float hp)
    {
        if (!alive)
        {
            EndBattle(true);
        }
    }

    /// <summary>
    /// Leaves the boss scene; the main scene's countdowns run again.
    /// </summary>
    public void EndBattle(bool win)
    {
        OtherFrameWorkDataComponent data = GameEntry.OtherData;
        data.SuccessKillBoss = win;
        data.ExcuteBossBattle = false;
        data.BeginEnterBossBattleScene = false;
        PlayerController.InBossScene = false;
        SceneManager.UnloadSceneAsync("Boss_" + ((int)data.CurrentBossType - 1));
    }
}
