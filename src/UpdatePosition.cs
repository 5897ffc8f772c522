/*
 * Copies m_tf's world position onto this object in LateUpdate, after the target's Update has moved
 * it.
 */
using UnityEngine;

public class UpdatePosition : MonoBehaviour
{
    public Transform m_tf;

    void LateUpdate()
    {
        transform.position = m_tf.position;
    }
}
