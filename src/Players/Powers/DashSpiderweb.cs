/*
 * Gives the player a short dash. Activation raises the move speed factor quickly and fires an
 * instant camera shake and a motion blur pulse; deactivation eases the factor back to 1. While
 * active, UpdatePower deactivates any activated spider web the player overlaps, so the dash breaks
 * through webs.
 */
using System.Collections.Generic;
using UnityEngine;
using DesignPatterns;
using UnityStandardAssets.ImageEffects;
using Cores;
using Cores.Cameras;
using Cores.Games;
using SmartTagsAndLayers;
using Planets.Props;
using MovementEffects;
using Time = Cores.Games.Time;

namespace Players.Powers
{
    public class DashSpiderweb : Power
    {
        [HeaderAttribute("Dash Spider Web")]
        [SerializeField]
        private float moveFactor = 3f;
        [SerializeField]
        private float dashStartFadeDuration = 0.05f;
        [SerializeField]
        private float dashEndFadeDuration = 0.2f;
        [SerializeField]
        private float motionBlurAmout = 0.8f;
        [SerializeField]
        private float motionBlurDuration = 0.5f;
        [SerializeField]
        private AnimationCurve motionBlurAmoutCurve;
        private MotionBlur motionBlur;


        public override void ActivatePower(System.Action _callback = null)
        {
            // Fetched lazily; without a MotionBlur on the camera the blur pulse does nothing.
            if (!this.motionBlur)
                this.motionBlur = Singleton<Cam>.Instance.GetComponent<MotionBlur>();

            Timing.RunCoroutine(this.MotionBlur());

            // Reaches moveFactor over the short start fade, e.g. 3x speed within 0.05 seconds, and
            // eases back over the longer end fade on deactivation.
            SingleMonoBehavior<Player>.Instance.SpeedMoveFactorDesired(this.moveFactor, this.dashStartFadeDuration);
            Singleton<Cam>.Instance.ShakeInstant(50f, 1.5f, 0.25f);

            if (_callback != null)
                _callback();
        }

        public override void DeactivatePower(System.Action _callback = null)
        {
            SingleMonoBehavior<Player>.Instance.SpeedMoveFactorDesired(1f, this.dashEndFadeDuration);

            if (_callback != null)
                _callback();
        }

        public override void ResetPower(System.Action _callback = null)
        {
            if (_callback != null)
                _callback();
        }

        public override void DeathResetPower(System.Action _callback = null)
        {
            SingleMonoBehavior<Player>.Instance.SpeedMoveFactorDesired(1f, 0f);

            if (_callback != null)
                _callback();
        }

        public override void UpdatePower()
        {
            // Runs every frame of the active phase; the sphere matches the player's own collision
            // center and radius and tests only the PowerTrigger layer.
            Collider[] colliders = Physics.OverlapSphere(SingleMonoBehavior<Player>.Instance.CollisionCenterPosition, SingleMonoBehavior<Player>.Instance.CollisionRadius, Layers.PowerTrigger.Mask);
            foreach (Collider collider in colliders)
            {
                Spiderweb spiderweb = collider.GetComponent<Spiderweb>();
                // Webs already deactivated are skipped, so each web is deactivated only once.
                if (spiderweb && spiderweb.Activated)
                    spiderweb.Deactivate(true);
            }
        }

        private IEnumerator<float> MotionBlur()
        {
            // Enables blur, sets blurAmount to the curve times motionBlurAmout over
            // motionBlurDuration, then disables it, so the effect shows only during the pulse.
            if (this.motionBlur)
            {
                float timeStart = Time.CurrentReal;
                float percent = 0;
                this.motionBlur.enabled = true;
                while (percent < 1)
                {
                    percent = (Time.CurrentReal - timeStart) / this.motionBlurDuration;
                    if (percent > 1)
                        percent = 1;

                    this.motionBlur.blurAmount = this.motionBlurAmoutCurve.Evaluate(percent) * this.motionBlurAmout;

                    yield return Timing.WaitForOneFrame;
                }
                this.motionBlur.enabled = false;
            }
        }
    }
}
