/*
 * Base for voiceover players: Awake adds the handler's own AudioSource, and subclasses load clips
 * by name from the Voiceover resource folder and play them through it, replacing any clip already
 * set.
 */
using UnityEngine;

public class VoiceoverEventHandler : MonoBehaviour
{
    private const string VOICEOVER_PATH = "Voiceover/";

    private AudioSource m_AudioSource;

    protected virtual void Awake()
    {
        m_AudioSource = gameObject.AddComponent<AudioSource>();
    }

    protected AudioClip GetVoiceoverResource(string name)
    {
        return Resources.Load<AudioClip>(VOICEOVER_PATH + name);
    }

    protected void PlayVO(AudioClip clip)
    {
        m_AudioSource.clip = clip;
        m_AudioSource.Play();
    }
}
