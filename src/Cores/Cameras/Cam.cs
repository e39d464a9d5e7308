/*
 * Offsets the camera each frame along its right axis by the sum of two sine waves about the
 * position it had at Awake: a long run wave and a timed instant one. Both run on real time, so
 * they keep moving when the play clock is slowed or stopped.
 */
using DesignPatterns;
using UnityEngine;
using Time = Cores.Games.Time;

namespace Cores.Cameras
{
    /// <summary>
    /// Shakes the camera about its rest position: an instant shake for a duration, and a long run
    /// shake until it is disabled.
    /// </summary>
    public class Cam : Singleton<Cam>
    {
        private Vector3 restPosition;
        private float instantSpeed;
        private float instantAmplitude;
        private float instantEndTime;
        private float longRunSpeed;
        private float longRunAmplitude;

        public void Awake()
        {
            this.restPosition = this.transform.position;
        }

        public void Update()
        {
            float time = Time.CurrentReal;
            float offset = Mathf.Sin(time * this.longRunSpeed) * this.longRunAmplitude;
            // A new ShakeInstant replaces the running one. For example, ShakeInstant(20, 0.1, 0.5)
            // adds up to 0.1 units for half a real second.
            if (time < this.instantEndTime)
                offset += Mathf.Sin(time * this.instantSpeed) * this.instantAmplitude;
            // Moving the camera after Awake is undone here each frame, since the rest position is
            // never updated.
            this.transform.position = this.restPosition + (this.transform.right * offset);
        }

        public void ShakeInstant(float _speed, float _amplitude, float _duration)
        {
            this.instantSpeed = _speed;
            this.instantAmplitude = _amplitude;
            this.instantEndTime = Time.CurrentReal + _duration;
        }

        public void ShakeLongRun(float _speed, float _amplitude)
        {
            this.longRunSpeed = _speed;
            this.longRunAmplitude = _amplitude;
        }

        public void ShakeLongRunDisable()
        {
            // The speed is kept, but zero amplitude makes the long run term vanish.
            this.longRunAmplitude = 0f;
        }
    }
}
