/*
 * Plays a click sound when the Button on the same object is clicked, but only if click input is
 * enabled and the sound setting is on.
 */
using UnityEngine;

namespace Uis.Components
{
    public class ButtonSoundClick : MonoBehaviour
    {
        [SerializeField]
        private AudioClip audioClip;
        private AudioSource audioSource;

        public void Awake()
        {
            this.audioSource = this.gameObject.AddComponent<AudioSource>();
            this.audioSource.clip = this.audioClip;
            this.audioSource.playOnAwake = false;

            this.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => 
            {
                this.SoundClick();
            });
        }

        private void SoundClick()
        {
            // PlayOneShot lets rapid clicks overlap instead of restarting the clip.
            if (Utils.EventSystemManager.ClickEnabledBuffer() && DesignPatterns.Singleton<Cores.Settings.Manager>.Instance.SoundEnabled)
                this.audioSource.PlayOneShot(this.audioClip);
        }
    }
}
