// Stand-in for Unity's built-in components and assets: Camera, Animator (no clips: every state lasts
// Host.AnimatorClipLength seconds; a trigger starts the state of its own name), AudioSource/AudioClip (no sound
// device: a clip "plays" for its length in frame time), TextAsset, Sprite, Texture, Texture2D.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime { get; internal set; }
        /// <summary>
        /// Always false here; Unity reports whether the state's clip loops.
        /// </summary>
        public bool loop => false;
        internal string name;
        public bool IsName(string stateName) => name == stateName;
    }

    public class Animator : Behaviour
    {
        readonly List<float> m_time = new List<float>();
        string m_state;
        public int layerCount { get; set; } = 1;

        // a parameter change starts the state that it leads to (there are no clips: a trigger names the state, the
        // other parameters restart the current one)
        void Restart() { for (int i = 0; i < m_time.Count; i++) m_time[i] = 0; }
        public void SetTrigger(string name) { m_state = name; Restart(); }
        public void SetBool(string name, bool value) => Restart();
        public void SetInteger(string name, int value) => Restart();

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            while (m_time.Count <= layerIndex) m_time.Add(0);
            return new AnimatorStateInfo { normalizedTime = m_time[layerIndex], name = m_state };
        }
        internal void Advance(float dt)
        {
            while (m_time.Count < layerCount) m_time.Add(0);
            for (int i = 0; i < m_time.Count; i++) m_time[i] += dt / Host.AnimatorClipLength;
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
            => new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        bool m_playing, m_paused;
        float m_elapsed;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool isPlaying => m_playing && !m_paused && clip != null && (loop || m_elapsed < clip.length);
        public void Play() { m_playing = true; m_paused = false; m_elapsed = 0; }
        public void Stop() { m_playing = false; m_paused = false; m_elapsed = 0; }
        public void Pause() => m_paused = true;
        public void UnPause() => m_paused = false;
        internal void Advance(float dt) { if (m_playing && !m_paused) m_elapsed += dt; }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) : this(Encoding.UTF8.GetBytes(text)) { }
        public TextAsset(byte[] bytes) { this.bytes = bytes; }
        public byte[] bytes { get; }
        public string text => new UTF8Encoding(false).GetString(bytes).TrimStart('\uFEFF');
    }

    public class Texture : Object { }
    public class Texture2D : Texture
    {
        Color[] m_pixels;
        public Texture2D(int width, int height) { m_pixels = new Color[width * height]; }
        public void SetPixels(Color[] colors) { System.Array.Copy(colors, m_pixels, m_pixels.Length); }
        // no GPU: nothing to upload
        public void Apply() { }
        public Color[] GetPixels() { return (Color[])m_pixels.Clone(); }
    }
    public class Sprite : Object { }
}
