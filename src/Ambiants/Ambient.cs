using DesignPatterns;
using MovementEffects;
using UnityEngine;
using Time = Cores.Games.Time;

namespace Ambiants
{
    /// <summary>
    /// Plays the music looped when sound is on.
    /// </summary>
    public class Ambient : SingleMonoBehavior<Ambient>
    {
        [SerializeField]
        private AudioClip music;
        private AudioSource audioSource;
        private static CoroutineHandle pitchFade;

        public void Awake()
        {
            this.audioSource = this.gameObject.AddComponent<AudioSource>();
            this.audioSource.clip = this.music;
            this.audioSource.loop = true;
            this.audioSource.playOnAwake = false;
        }

        public void Start()
        {
            if (Singleton<Cores.Settings.Manager>.Instance.SoundEnabled)
                this.audioSource.Play();
        }

        /// <summary>
        /// Eases the music's pitch from _start to _end over _duration real seconds; 0 sets it at
        /// once.
        /// </summary>
        public static void FadePitch(float _start, float _end, float _duration)
        {
            AudioSource audioSource = Instance.audioSource;
            pitchFade = Time.Fade(pitchFade, _start, _end, _duration, _pitch => audioSource.pitch = _pitch);
        }
    }
}
