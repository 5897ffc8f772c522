/*
 * Turns the coin or diamond effect object on for m_effectTime seconds, then off again. Each call
 * runs its own coroutine, so after two calls in quick succession the earlier call's timer turns
 * the object off first.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// The coin and diamond effects played when the player is given either.
/// </summary>
public class GetAnimationManager : MonoBehaviour
{
    public static GetAnimationManager instance;

    public GameObject m_goCoin;
    public GameObject m_goDiamond;
    public float m_effectTime = 1.5f;

    private void Awake()
    {
        instance = this;
    }

    public void GetCoinAnimation()
    {
        StartCoroutine(PlayEffect(m_goCoin));
    }

    public void GetDiamondAnimation()
    {
        StartCoroutine(PlayEffect(m_goDiamond));
    }

    IEnumerator PlayEffect(GameObject go)
    {
        go.SetActive(true);
        // WaitForSeconds counts scaled time, so while Time.timeScale is 0 the effect stays on.
        yield return new WaitForSeconds(m_effectTime);
        go.SetActive(false);
    }
}
