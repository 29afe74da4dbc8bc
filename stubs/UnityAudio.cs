// Stand-in for UnityEngine's audio: AudioClip (a length) and AudioSource (play state, clip, volume, pitch, loop).
// Nothing is heard; a source plays from Play until Stop, or, unless it loops, until its clip has run out.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
    }

    public class AudioSource : Behaviour
    {
        bool playing;
        float startedAt, vol = 1f, pit = 1f;
        public AudioClip clip;
        public bool loop;
        public float volume { get => vol; set => vol = Mathf.Clamp01(value); }
        public float pitch { get => pit; set => pit = Mathf.Clamp(value, -3f, 3f); }

        // Audio runs in real time, so the clip's end is measured on the unscaled clock; a disabled source is silent.
        public bool isPlaying => playing && isActiveAndEnabled && clip != null
            && (loop || pit == 0 || Time.realtimeSinceStartup - startedAt < clip.length / Mathf.Abs(pit));
        public void Play()
        {
            if (!isActiveAndEnabled) return;
            playing = true;
            startedAt = Time.realtimeSinceStartup;
        }
        public void Stop() => playing = false;
    }
}
