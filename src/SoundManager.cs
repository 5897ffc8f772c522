/*
 * Plays a clip for each sound event. The listener is added on enable and removed on disable, so a
 * disabled manager plays nothing. The AudioSource must sit on the same object, since Awake fetches
 * it from there.
 */
using UnityEngine;

/// <summary>
/// Plays Sounds/&lt;id&gt; for each SoundBroadcast event.
/// </summary>
public class SoundManager : MonoBehaviour
{
    private AudioSource m_audioSource;

    private void Awake()
    {
        m_audioSource = GetComponent<AudioSource>();
    }

    private void OnEnable()
    {
        EventMgr.Ins.AddEventListener(CoreEventId.SoundBroadcast, OnSoundBroadcast);
    }

    private void OnDisable()
    {
        EventMgr.Ins.RemoveEventListener(CoreEventId.SoundBroadcast, OnSoundBroadcast);
    }

    private void OnSoundBroadcast(CoreEvent coreEvent)
    {
        AudioClip clip = Resources.Load<AudioClip>("Sounds/" + coreEvent.Args[0]);
        // An id with no clip under Sounds is skipped without a message.
        if (clip != null)
        {
            m_audioSource.PlayOneShot(clip);
        }
    }
}
