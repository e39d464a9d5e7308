/*
 * Fires a fireball on activation; the other phases only pass their sound callbacks through. One
 * FireballBullet instance is created in Start, reused by every activation and destroyed with this
 * component.
 */
using UnityEngine;
using DesignPatterns;
using MovementEffects;
using Cores;
using Cores.Games;
using Cores.Settings;
using Cores.Cameras;
using UnityEngine.UI;
using SmartTagsAndLayers;
using Players.Powers.Others;
using Planets.Props;

namespace Players.Powers
{
    public class Fireball : Power
    {
        private Transform playerTransform;


        [HeaderAttribute("Fireball")]
        [SerializeField]
        private FireballBullet fireballBullet;
        private FireballBullet fireballBulletInstanciate;
        [SerializeField]
        private float bufferForwardStart = 1f;

        public void Start()
        {
            // Awake is used by the base class for its own setup, so these caches happen in Start.
            this.playerTransform = SingleMonoBehavior<Player>.Instance.transform;

            this.fireballBulletInstanciate = Instantiate(this.fireballBullet);
            fireballBulletInstanciate.Disable();
        }

        public void OnDestroy()
        {
            Destroy(this.fireballBulletInstanciate.gameObject);
        }

        public override void ActivatePower(System.Action _callback = null)
        {
            // Spawns bufferForwardStart units ahead of the player, with the player's right axis as
            // the rotation axis, so the bullet circles the world origin in the plane of the
            // player's forward direction. Enabling a bullet still in flight restarts it from the
            // player.
            this.fireballBulletInstanciate.Enable((this.playerTransform.position + (this.bufferForwardStart * this.playerTransform.forward)), this.playerTransform.right);

            SingleMonoBehavior<Player>.Instance.PlayerComponentsManager.Power();

            if (_callback != null)
                _callback();
        }

        public override void DeactivatePower(System.Action _callback = null)
        {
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
            if (_callback != null)
                _callback();
        }

        public override void UpdatePower()
        {
            
        }
    }
}
