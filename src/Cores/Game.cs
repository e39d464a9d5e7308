/*
 * Holds the game state that other code reads and sets, starting at Run, and each Update advances
 * the play clock. The Player sets Death when it hits an obstacle while the state is Run.
 */
using DesignPatterns;
using UnityEngine;

namespace Cores
{
    /// <summary>
    /// The game's state, set by the game's menus and by the player, and the play clock's frame.
    /// </summary>
    public class Game : Singleton<Game>
    {
        public enum States
        {
            Run,
            OnPause,
            Pause,
            OnResume,
            AutoPause,
            Death
        }

        [SerializeField]
        private bool hardMode;
        private States state = States.Run;

        public bool HardMode { get { return this.hardMode; } }
        public States State { get { return this.state; } set { this.state = value; } }
        public bool OnStateRun { get { return this.state == States.Run; } }
        public bool OnStateOnPause { get { return this.state == States.OnPause; } }
        public bool OnStatePause { get { return this.state == States.Pause; } }
        public bool OnStateOnResume { get { return this.state == States.OnResume; } }
        public bool OnStateAutoPause { get { return this.state == States.AutoPause; } }
        public bool OnStateDeath { get { return this.state == States.Death; } }

        public void Update()
        {
            // Every state other than Run, the pauses and Death included, gives a zero DeltaPlay,
            // which freezes everything that moves on play time.
            Games.Time.Advance(this.OnStateRun);
        }
    }
}
