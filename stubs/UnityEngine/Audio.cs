// A stand-in for Unity, not Unity: clips with a length, sources that play for it, and mixers that keep
// named floats. No sound is made.
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public AudioMixerGroup outputAudioMixerGroup;
        public bool loop;
        public float volume = 1f, spatialBlend, minDistance = 1f, maxDistance = 500f;
        public AudioRolloffMode rolloffMode;
        float time;
        bool playing, paused;

        public bool isPlaying => playing;

        /// <summary>Resumes a paused clip; otherwise starts it from the beginning.</summary>
        public void Play()
        {
            if (!paused) time = 0f;
            paused = false;
            playing = clip != null;
        }

        public void Pause()
        {
            paused = playing;
            playing = false;
        }

        public void Stop()
        {
            playing = paused = false;
            time = 0f;
        }

        /// <summary>Audio runs in real time, whatever the time scale.</summary>
        void Update()
        {
            if (!playing) return;
            time += Time.unscaledDeltaTime;
            if (time < clip.length) return;
            if (loop) time %= clip.length;
            else Stop();
        }
    }
}

namespace UnityEngine.Audio
{
    /// <summary>The host makes mixers and groups, as the project's assets would hold them.</summary>
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            floats[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => floats.TryGetValue(name, out value);
    }

    public class AudioMixerGroup : Object
    {
        public AudioMixer audioMixer;
    }
}
