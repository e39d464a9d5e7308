/*
 * Holds the sound switch, on by default, that Ambient and Spiderweb check before playing.
 */
using DesignPatterns;
using UnityEngine;

namespace Cores.Settings
{
    public class Manager : Singleton<Manager>
    {
        [SerializeField]
        private bool soundEnabled = true;

        public bool SoundEnabled { get { return this.soundEnabled; } }
    }
}
