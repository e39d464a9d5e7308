/*
 * Slows the game while active. It eases game time, the player's rotation factor and the ambient
 * music pitch toward their bullet-time values and ramps a long-running camera shake up, then eases
 * them all back on deactivation. Each transition also plays a one-off bloom pulse. Both ramps read
 * Time.CurrentReal, and the shake ramp uses timeSpeedFadeDuration like the speed and pitch fades.
 */
using MovementEffects;
using System;
using System.Collections.Generic;
using UnityEngine;
using DesignPatterns;
using UnityStandardAssets.ImageEffects;
using Cores.Cameras;
using Ambiants;
using Time = Cores.Games.Time;

namespace Players.Powers
{
    public class BulletTime : Power
    {
        [HeaderAttribute("Bullet Time")]
        [SerializeField]
        private float rotationFactor = 2f;
        [SerializeField]
        private float timeSpeed = 0.25f;
        [SerializeField]
        private float timeSpeedFadeDuration = 0.75f;
        [SerializeField]
        private float timeSpeedMusic = 0.5f;
        [SerializeField]
        private float bloomIntensity = 0.3f;
        [SerializeField]
        private float bloomFadeDuration = 0.5f;
        [SerializeField]
        private AnimationCurve bloomIntensityCurve;
        private BloomOptimized bloomOptimized;
        private CoroutineHandle fadeShake;


        public override void ActivatePower(Action _callback = null)
        {
            // Looked up lazily on first activation; if the camera has no BloomOptimized, the bloom
            // pulse does nothing.
            if (!this.bloomOptimized)
                this.bloomOptimized = Singleton<Cam>.Instance.GetComponent<BloomOptimized>();

            Time.SpeedDesired(this.timeSpeed, this.timeSpeedFadeDuration);
            SingleMonoBehavior<Player>.Instance.SpeedRotationFactorDesired(this.rotationFactor, this.timeSpeedFadeDuration);
            Ambient.FadePitch(1f, this.timeSpeedMusic, this.timeSpeedFadeDuration);

            Timing.RunCoroutine(this.BulletTimeBloom());
            // The handle is kept so DeathResetPower can stop this ramp.
            this.fadeShake = Timing.RunCoroutine(this.FadeShake(false));

            if (_callback != null)
                _callback();
        }

        public override void DeactivatePower(Action _callback = null)
        {
            // Returns to normal speed and pitch over the same duration used to enter bullet time.
            Time.SpeedDesired(1f, this.timeSpeedFadeDuration);
            SingleMonoBehavior<Player>.Instance.SpeedRotationFactorDesired(1f, this.timeSpeedFadeDuration);
            Ambient.FadePitch(this.timeSpeedMusic, 1f, this.timeSpeedFadeDuration);

            Timing.RunCoroutine(this.BulletTimeBloom());
            this.fadeShake = Timing.RunCoroutine(this.FadeShake(true));

            if (_callback != null)
                _callback();
        }

        public override void ResetPower(Action _callback = null)
        {
            if (_callback != null)
                _callback();
        }

        public override void DeathResetPower(Action _callback = null)
        {
            // A shake ramp still running would turn the shake back on.
            Timing.KillCoroutines(this.fadeShake);
            Singleton<Cam>.Instance.ShakeLongRunDisable();
            // A duration of 0 snaps every value back at once on death.
            Time.SpeedDesired(1f, 0f);
            SingleMonoBehavior<Player>.Instance.SpeedRotationFactorDesired(1f, 0f);
            Ambient.FadePitch(this.timeSpeedMusic, 1f, 0f);

            if (_callback != null)
                _callback();
        }

        public override void UpdatePower()
        {
            
        }

        private IEnumerator<float> FadeShake(bool _invert = false)
        {
            Cam cam = Singleton<Cam>.Instance;

            // Percent goes from 0 to 1 over timeSpeedFadeDuration and is clamped so the last frame
            // reaches exactly 1. Inverted, the second argument runs from 0.4 down to 0: at percent
            // 0.25 it is Lerp(0, 0.4, 0.75) = 0.3.
            float timeStart = Time.CurrentReal;
            float percent = 0;
            while (percent < 1)
            {
                percent = (Time.CurrentReal - timeStart) / this.timeSpeedFadeDuration;
                if (percent > 1)
                    percent = 1;

                float invertedPercent = percent;

                if (_invert)
                    invertedPercent = 1 - percent;

                cam.ShakeLongRun(500f, Mathf.Lerp(0f, 0.4f, invertedPercent));
                yield return Timing.WaitForOneFrame;
            }

            // Only the fade-out turns the shake off; the fade-in leaves it running at its final
            // value until deactivation.
            if (_invert)
                cam.ShakeLongRunDisable();
        }

        private IEnumerator<float> BulletTimeBloom()
        {
            // Runs on both activation and deactivation: it enables the effect, sets intensity to
            // the curve times bloomIntensity each frame over bloomFadeDuration, then disables the
            // effect, so bloom shows only during the pulse.
            if (this.bloomOptimized)
            {
                float timeStart = Time.CurrentReal;
                float percent = 0;
                this.bloomOptimized.enabled = true;
                while (percent < 1)
                {
                    percent = (Time.CurrentReal - timeStart) / this.bloomFadeDuration;
                    if (percent > 1)
                        percent = 1;

                    this.bloomOptimized.intensity = this.bloomIntensityCurve.Evaluate(percent) * this.bloomIntensity;

                    yield return Timing.WaitForOneFrame;
                }
                this.bloomOptimized.enabled = false;
            }
        }
    }
}
