/*
 * Makes an object pulse by growing its uniform scale to about 1.2 and then shrinking it back to 1,
 * at m_speed scale units per second. At 0.5, each half of the cycle takes about 0.4 s.
 */
using UnityEngine;

public class UIIconScale : MonoBehaviour
{
    public float m_speed = 0.5f;
    /// <summary>
    /// Each bound is checked before the step is applied, so the scale can pass 1.2 or 1 by one
    /// frame's step before the direction flips.
    /// </summary>
    bool m_growing;
    void Update()
    {
        if (m_growing)
        {
            if (transform.localScale.x < 1.2f)
            {
                transform.localScale += Vector3.one * Time.deltaTime * m_speed;
            }
            else
            {
                m_growing = false;
            }
        }
        else
        {
            if (transform.localScale.x > 1f)
            {
                transform.localScale -= Vector3.one * Time.deltaTime * m_speed;
            }
            else
            {
                m_growing = true;
            }
        }

    }
}
