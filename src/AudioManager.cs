using UnityEngine;

/// <summary>
/// Plays sounds once, over other sounds, on one AudioSource that it makes on first use and keeps
/// across scene loads.
/// </summary>
public static class AudioManager
{
    private static AudioSource m_source;

    public static void PlaySound(AudioClip clip, float volume)
    {
        if(m_source == null)
        {
            GameObject t_object = new GameObject("AudioManager");
            m_source = t_object.AddComponent<AudioSource>();
            Object.DontDestroyOnLoad(t_object);
        }
        m_source.PlayOneShot(clip, volume);
    }
}
