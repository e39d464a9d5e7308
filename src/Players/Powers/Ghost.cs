/*
 * Lets the player pass through obstacles. Activation disables player collision and fades a ghost
 * look in; deactivation fades it out and restores collision. The look is driven either through the
 * camera's ghost image effect or through the ghost material's rim power, depending on the effect's
 * transparency setting. Deactivation waits until the player is no longer in a collision.
 */
using System.Collections.Generic;
using UnityEngine;
using DesignPatterns;
using Cores;
using Cores.Cameras;
using Cores.Cameras.ImageEffects;
using Cores.Games;
using Time = Cores.Games.Time;

namespace Players.Powers
{
    public class Ghost : Power
    {
        [HeaderAttribute("Ghost")]
        [SerializeField]
        private float fadeDuration = 0.5f;
        private Cores.Cameras.ImageEffects.Ghost ghostImageEffect;
        [SerializeField]
        private Material ghostMaterial;
        [SerializeField]
        private Vector2 intensityImageEffect = new Vector2(0.1f, 0.5f);
        [SerializeField]
        private Vector2 intensityMaterial = new Vector2(6f, 3f);


        public override void ActivatePower(System.Action _callback = null)
        {
            if (!this.ghostImageEffect)
                this.ghostImageEffect = Singleton<Cam>.Instance.GetComponent<Cores.Cameras.ImageEffects.Ghost>();

            // Disabled at once, before the visual fade starts.
            SingleMonoBehavior<Player>.Instance.CollisionActivate(false);

            MovementEffects.Timing.RunCoroutine(this.Fade(false, null));

            if (_callback != null)
                _callback();
        }

        public override void DeactivatePower(System.Action _callback = null)
        {
            // Waits until the player is out of any collision before fading back; the sound
            // callback fires only when that wait ends, and collision returns only after the
            // fade-out completes. The base class starts the reload timer as soon as this method
            // returns, not when the wait ends.
            MovementEffects.Timing.RunCoroutine(this.DeactivateWaitNoCollision(SingleMonoBehavior<Player>.Instance, () => 
            {
                MovementEffects.Timing.RunCoroutine(this.Fade(true, () =>
                {
                    SingleMonoBehavior<Player>.Instance.CollisionActivate(true);
                }));

                if (_callback != null)
                    _callback();
            }));
        }

        private IEnumerator<float> DeactivateWaitNoCollision(Player _player, System.Action _callback)
        {
            while (_player.InCollision)
                yield return MovementEffects.Timing.WaitForOneFrame;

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
            SingleMonoBehavior<Player>.Instance.CollisionActivate(true);

            // Snaps straight to the normal values, the y components, without a fade.
            if (this.ghostImageEffect)
                this.ghostImageEffect.intensity = this.intensityImageEffect.y;

            if (this.ghostMaterial)
                this.ghostMaterial.SetFloat("_RimPower", this.intensityMaterial.y);

            if (_callback != null)
                _callback();
        }

        public override void UpdatePower()
        {
            
        }

        private IEnumerator<float> Fade(bool _directionInverted = false, System.Action _callback = null)
        {
            float timeStart = Time.CurrentReal;
            float percent = 0;
            while (percent < 1)
            {
                // Activation moves from y to x: with intensityImageEffect (0.1, 0.5), halfway
                // gives 0.3; with intensityMaterial (6, 3), rim power rises from 3 to 6. Inverted
                // runs from x back to y.
                percent = (Time.CurrentReal - timeStart) / this.fadeDuration;
                if (percent > 1)
                    percent = 1;

                float percentDirectioned = percent;

                if (_directionInverted)
                    percentDirectioned = 1 - percent;

                // The image effect is used only when present and set to transparency; otherwise
                // the material is faded instead.
                if (this.ghostImageEffect && this.ghostImageEffect.activateTransparency)
                    this.ghostImageEffect.intensity = Mathf.Lerp(this.intensityImageEffect.y, this.intensityImageEffect.x, percentDirectioned);
                else
                    this.ghostMaterial.SetFloat("_RimPower", Mathf.Lerp(this.intensityMaterial.y, this.intensityMaterial.x, percentDirectioned));

                yield return MovementEffects.Timing.WaitForOneFrame;
            }

            if (_callback != null)
                _callback();
        }
    }
}
