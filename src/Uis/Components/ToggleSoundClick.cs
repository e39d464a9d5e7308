/*
 * Plays a click sound when the Toggle on the same object changes value, but only if click input is
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using MenuBuilders;
using UnityEngine.EventSystems;

namespace Uis.Components
{
    public class ToggleSoundClick : MonoBehaviour
    {
        [SerializeField]
        private AudioClip audioClip;
        private AudioSource audioSource;
        [SerializeField]
        private bool onAndOff;
        [SerializeField]
        private bool aboveSettings;

        public void Awake()
        {
            this.audioSource = this.gameObject.AddComponent<AudioSource>();
            this.audioSource.clip = this.audioClip;
            this.audioSource.playOnAwake = false;

            this.GetComponent<Toggle>().onValueChanged.AddListener(_value =>
            {
                this.SoundClick(_value);
            });
        }

        private void SoundClick(bool _value)
        {
            // By default only switching on plays the sound; onAndOff makes switching off play it
            // too.
            if (_value || this.onAndOff)
            {
                if (Utils.EventSystemManager.ClickEnabledBuffer())
                {
                    // aboveSettings plays the sound even when the sound setting is off.
                    if (DesignPatterns.Singleton<Cores.Settings.Manager>.Instance.SoundEnabled || this.aboveSettings)
                        this.audioSource.PlayOneShot(this.audioClip);
                }
            }
        }
    }
}
