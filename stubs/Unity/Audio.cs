// Stand-in for Unity audio: AudioClip, AudioSource and the mixer (UnityEngine.Audio). State only; nothing is heard:
// each play and stop is logged, and a clip that does not loop ends by itself after its length, as on a device.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip(string name, float length = 1f) { this.name = name; this.length = length; }
        public float length { get; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake = true;
        bool playing;
        float endsAt;

        bool sounding { get { return playing && clip != null && (loop || Time.time < endsAt); } }
        public bool isPlaying { get { return sounding && isActiveAndEnabled; } }

        public void Play()
        {
            playing = true;
            endsAt = Time.time + (clip != null ? clip.length : 0f);
            if (clip != null && isActiveAndEnabled) Debug.Log("Sound: " + name + " plays " + clip.name);
        }

        public void Stop()
        {
            if (sounding) Debug.Log("Sound: " + name + " stops " + clip.name);
            playing = false;
        }

        /// <summary>Enabling (or activating) a play-on-awake source plays it; disabling stops it.</summary>
        internal void Enabled(bool now)
        {
            if (!now) Stop();
            else if (playOnAwake) Play();
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        public bool SetFloat(string name, float value) { return true; }
    }

    public class AudioMixerGroup : Object { }

    public class AudioMixerSnapshot : Object
    {
        public void TransitionTo(float timeToReach) { }
    }
}
