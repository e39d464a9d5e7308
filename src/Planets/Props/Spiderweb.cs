/*
 * Marks a web as torn: Deactivate hides its picture child and, with sound on, plays the tear clip
 * on the audio source made in Awake.
 */
using DesignPatterns;
using UnityEngine;

namespace Planets.Props
{
    /// <summary>
    /// A web over the way. Deactivated, the web is hidden while its trigger stays.
    /// </summary>
    public class Spiderweb : MonoBehaviour
    {
        [SerializeField]
        private GameObject web;
        [SerializeField]
        private AudioClip audioClipTear;
        private AudioSource audioSource;
        private bool activated = true;

        public bool Activated { get { return this.activated; } }

        public void Awake()
        {
            this.audioSource = this.gameObject.AddComponent<AudioSource>();
            this.audioSource.clip = this.audioClipTear;
            this.audioSource.playOnAwake = false;
        }

        /// <summary>
        /// The object and its trigger stay active after tearing, so only Activated shows the torn
        /// state. A second call plays the sound again.
        /// </summary>
        public void Deactivate(bool _sound)
        {
            this.activated = false;
            this.web.SetActive(false);
            if (_sound && Singleton<Cores.Settings.Manager>.Instance.SoundEnabled)
                this.audioSource.Play();
        }
    }
}
