using System;
using System.Collections.Generic;
using MovementEffects;
using UnityEngine;

namespace Cores.Games
{
    /// <summary>
    /// The game's clocks. The play clocks count only while the game runs, and the play clock is
    /// scaled by the game speed.
    /// </summary>
    public static class Time
    {
        private static float currentPlayReal;
        private static float currentPlay;
        private static float deltaPlay;
        private static float speed = 1f;
        private static CoroutineHandle speedFade;

        public static float CurrentReal { get { return UnityEngine.Time.realtimeSinceStartup; } }
        public static float CurrentPlayReal { get { return currentPlayReal; } }
        public static float CurrentPlay { get { return currentPlay; } }
        public static float DeltaPlay { get { return deltaPlay; } }

        /// <summary>
        /// Eases the game speed to _speed over _duration real seconds; 0 sets it at once.
        /// </summary>
        public static void SpeedDesired(float _speed, float _duration)
        {
            speedFade = Fade(speedFade, speed, _speed, _duration, _value => speed = _value);
        }

        /// <summary>
        /// One frame of the game, run by Game.
        /// </summary>
        public static void Advance(bool _running)
        {
            deltaPlay = _running ? UnityEngine.Time.deltaTime * speed : 0f;
            currentPlay += deltaPlay;
            if (_running)
                currentPlayReal += UnityEngine.Time.deltaTime;
        }

        /// <summary>
        /// Replaces the fade of _previous with one that sets _start to _end over _duration real
        /// seconds, a step each frame; 0 sets _end at once.
        /// </summary>
        public static CoroutineHandle Fade(CoroutineHandle _previous, float _start, float _end, float _duration, Action<float> _set)
        {
            Timing.KillCoroutines(_previous);
            return Timing.RunCoroutine(FadeCoroutine(_start, _end, _duration, _set));
        }

        private static IEnumerator<float> FadeCoroutine(float _start, float _end, float _duration, Action<float> _set)
        {
            float timeStart = CurrentReal;
            float percent = (_duration > 0f) ? 0f : 1f;
            _set(Mathf.Lerp(_start, _end, percent));
            while (percent < 1f)
            {
                yield return Timing.WaitForOneFrame;
                percent = (CurrentReal - timeStart) / _duration;
                _set(Mathf.Lerp(_start, _end, percent));
            }
        }
    }
}
