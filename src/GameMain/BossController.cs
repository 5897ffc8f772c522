/*
 * Runs a boss fight: it drives two looping coroutines, one that now and then attacks the player
 * and one that highlights a random body part as a tip in the battle UI. Damage arrives through
 * OnTriggerEnter for bullets or through OnHit from other callers, and both paths take 10 HP,
 * report through OnHPChanged and refresh the UI bar. The current tip is shared state: it blocks
 * bullet damage while set and decides whether OnHit restarts DelayResumeSpeed. Reaching zero HP
 * stops every coroutine on this component.
 */
using UnityEngine;
using System.Collections;
using System;
using GameFramework;

namespace GameMain
{
    public class BossController : MonoBehaviour
    {
        [Header("Boss当前血量")]
        public float m_currentHP;

        [Header("Boss血量")]
        public float m_hp;


        [Header("头")]
        public GameObject m_goHead;

        [Header("左手")]
        public GameObject m_goLeftHand;

        [Header("右手")]
        public GameObject m_goRightHand;


        private Animator m_animator;
        /// <summary>
        /// The first argument is true while HP stays above zero and false on the hit that ends it,
        /// and the second is the HP left.
        /// </summary>
        public Action<bool , float> OnHPChanged;
        GameObject m_goCurrentTip;

        protected void Awake()
        {
            m_animator = GetComponent<Animator>();
        }


        protected void Start() 
        {
            // The bar takes a fraction, so 50 of 100 HP shows as 0.5.
            BossBattleUIForm.Current.SetBar1Data(m_currentHP / m_hp);
            StartCoroutine("ExcuteBattle");
            StartCoroutine("TipPlayer");
        }

        public void PlayAttackAnimation() 
        {
            m_animator?.SetTrigger("Attack");
        }

        public void PlayIdleAnimation() 
        {
            m_animator?.SetTrigger("Idle");
        }


        IEnumerator ExcuteBattle() 
        {
            while (true) 
            {
                yield return new WaitForSeconds(UnityEngine.Random.Range(3f, 5f));

                // Each 3 to 5 second cycle has about a 40% chance to attack, and the player takes
                // 2 damage half a second after the trigger, whatever the animation does.
                if (UnityEngine.Random.value > 0.6f) 
                {
                    PlayAttackAnimation();
                    yield return new WaitForSeconds(0.5f);
                    PlayerController.Instance.OnHit(2);
                }

            }
        }

        IEnumerator TipPlayer() 
        {
            while (true) 
            {
                // About a 60% chance per pass; within it, above 0.8 picks the head (about 20%),
                // above 0.4 the left hand, and the rest the right hand.
                if (UnityEngine.Random.value > 0.4f) 
                {
                    float tip = UnityEngine.Random.value;
                    BossBattleUIForm.Current.HideTip();
                    if (tip > 0.8f) 
                    {
                        m_goCurrentTip = m_goHead;
                    }else if (tip > 0.4f) 
                    {
                        m_goCurrentTip = m_goLeftHand;
                    }
                    else 
                    {
                        m_goCurrentTip = m_goRightHand;
                    }
                    BossBattleUIForm.Current.ShowTip(m_goCurrentTip);
                    // The tip stays 5 to 10 seconds, then clears; the 2 second pause follows
                    // either way.
                    yield return new WaitForSeconds(UnityEngine.Random.Range(5f, 10f));
                    m_goCurrentTip = null;
                    BossBattleUIForm.Current.HideTip();
                }
                yield return new WaitForSeconds(2f);
            }
        }



        #region 碰撞检测玩家的子弹

        public void OnTriggerEnter(Collider other)
        {
            // Bullets only deal damage while no tip is shown.
            if (m_goCurrentTip == null) 
            {
                if (other.gameObject.CompareTag("PlayerWeapon_0_Bullet"))
                {
                    GameObject.Destroy(other.gameObject);
                    // From 25 HP, hits leave 15, then 5, then -5, which is clamped to 0, reported
                    // as false and ends both loops.
                    if ((m_currentHP -= 10) <= 0)
                    {
                        m_currentHP = 0;
                        OnHPChanged?.Invoke(false, m_currentHP);
                        StopAllCoroutines();
                    }
                    else
                    {
                        OnHPChanged?.Invoke(true, m_currentHP);
                    }
                    BossBattleUIForm.Current.SetBar1Data(m_currentHP / m_hp);
                    // Stopping by name first restarts the wait instead of running copies side by
                    // side.
                    StopCoroutine("DelayResumeSpeed");
                    StartCoroutine("DelayResumeSpeed");
                }
            }
        }

        public void OnHit(GameObject go)
        {
            if ((m_currentHP -= 10) <= 0)
            {
                m_currentHP = 0;
                OnHPChanged?.Invoke(false, m_currentHP);
                StopAllCoroutines();
            }
            else
            {
                OnHPChanged?.Invoke(true, m_currentHP);
            }
            BossBattleUIForm.Current.SetBar1Data(m_currentHP / m_hp);
            // Damage is taken whatever was hit; only a hit on the current tip restarts the delay.
            if (go == m_goCurrentTip)
            {
                StopCoroutine("DelayResumeSpeed");
                StartCoroutine("DelayResumeSpeed");
            }

        }


        /// <summary>
        /// Logs, waits 3 to 6 seconds and ends without other effects.
        /// </summary>
        IEnumerator DelayResumeSpeed() 
        {
            Debug.Log("减速");
            yield return new WaitForSeconds(UnityEngine.Random.Range(3f,6f));
        }


        #endregion
    }

}
