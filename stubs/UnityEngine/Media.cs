// A plain stand-in for the Unity engine: animation, effects, sound, gizmos and UI images. Sounds
// started and gizmos drawn are recorded for the host to read.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Component
    {
        private Dictionary<string, bool> m_values = new();

        public void SetBool(string id, bool value) => m_values[id] = value;
        public void SetTrigger(string id) => m_values[id] = true;
        public bool GetBool(string id) => m_values.GetValueOrDefault(id);
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class TrailRenderer : Component
    {
        public float widthMultiplier;
        public float time;
    }

    public class AudioClip : Object
    {
        public readonly float length;

        //host
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Component
    {
        public static List<(AudioClip clip, float volume)> heard = new();

        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        private float m_start = float.NaN;

        // True while looping, or until the clip's length has passed since Play.
        public bool isPlaying => Time.time >= m_start && (loop || Time.time < m_start + clip.length);

        public void Play()
        {
            m_start = Time.time;
            heard.Add((clip, volume));
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            heard.Add((clip, volumeScale));
        }
    }

    public static class Gizmos
    {
        public static Color color = Color.white;
        // Each shape drawn, with its colour, centre and size (a sphere's radius in each part).
        public static List<(string shape, Color color, Vector3 centre, Vector3 size)> drawn = new();

        public static void DrawWireSphere(Vector3 center, float radius) => drawn.Add(("sphere", color, center, Vector3.one * radius));
        public static void DrawWireCube(Vector3 center, Vector3 size) => drawn.Add(("cube", color, center, size));
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color = Color.white;
    }
}
