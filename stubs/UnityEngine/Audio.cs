// Stand-in for Unity's audio: sources keep their clip and playing state; no sound is made.
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        bool playing;
        float started;

        public AudioClip clip { get; set; }
        /// <summary>From Play() until Stop() or the end of the clip.</summary>
        public bool isPlaying { get { return playing && clip != null && Time.time - started < clip.length; } }
        public void Play() { playing = true; started = Time.time; }
        public void Stop() { playing = false; }
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }

    public sealed class AudioClip : Object
    {
        /// <summary>Seconds; the host gives it with the clip.</summary>
        public float length { get; set; }
    }
}
