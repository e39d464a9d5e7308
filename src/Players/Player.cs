/*
 * Moves the character over the planet each frame on the play clock and kills it on overlap. Update
 * turns it about the planet's center, forward around its right axis and sideways around the line
 * from the center through it, the sideways turn following the controler's input. A factor that can
 * be faded scales each turn. Awake fetches the game and controler singletons and the components
 * manager once.
 */
using Cores;
using DesignPatterns;
using MovementEffects;
using SmartTagsAndLayers;
using UnityEngine;
using Time = Cores.Games.Time;

namespace Players
{
    /// <summary>
    /// The character: runs forward around the planet, steered by the controler. While its
    /// collision is active and the game runs, an obstacle kills it.
    /// </summary>
    public class Player : SingleMonoBehavior<Player>
    {
        [SerializeField]
        private float speed = 10f;
        [SerializeField]
        private float rotationSpeed = 90f;
        [SerializeField]
        private float collisionRadius = 0.3f;
        private float speedMoveFactor = 1f;
        private float speedRotationFactor = 1f;
        private CoroutineHandle speedMoveFade;
        private CoroutineHandle speedRotationFade;
        private bool collisionActivate = true;
        private Game game;
        private Controlers.Controler controler;
        private PlayerComponentsManager playerComponentsManager;

        public Vector3 CollisionCenterPosition { get { return this.transform.position; } }
        public float CollisionRadius { get { return this.collisionRadius; } }
        /// <summary>
        /// Tests only the collision layer, so food and power triggers never count. With a 0.3
        /// radius on each side, on a radius 5 planet, the overlap starts about 6.9° before a prop.
        /// </summary>
        public bool InCollision { get { return Physics.OverlapSphere(this.CollisionCenterPosition, this.collisionRadius, Layers.CollisionTrigger.Mask).Length > 0; } }
        public PlayerComponentsManager PlayerComponentsManager { get { return this.playerComponentsManager; } }

        public void Awake()
        {
            this.game = Singleton<Game>.Instance;
            this.controler = Singleton<Controlers.Controler>.Instance;
            this.playerComponentsManager = this.GetComponent<PlayerComponentsManager>();
        }

        public void Update()
        {
            // Speed and rotation speed are in degrees per second of play.
            this.transform.RotateAround(Vector3.zero, this.transform.right, this.speed * this.speedMoveFactor * Time.DeltaPlay);
            // At 60 frames a second and normal speed, each frame moves 10 × 1/60 ≈ 0.17°, and a
            // held arrow turns 1.5°.
            this.transform.RotateAround(Vector3.zero, this.transform.position, this.controler.CharacterRotation() * this.rotationSpeed * this.speedRotationFactor * Time.DeltaPlay);

            // Death comes only from the Run state, and turning collision off lets the player pass
            // through props.
            if (this.collisionActivate && this.game.OnStateRun && this.InCollision)
                this.game.State = Game.States.Death;
        }

        public void CollisionActivate(bool _activate)
        {
            this.collisionActivate = _activate;
        }

        /// <summary>
        /// Fades from the current factor and replaces any earlier fade. A duration of 0 sets it at
        /// once, and 0.5 halves the forward speed to 5° a second.
        /// </summary>
        public void SpeedMoveFactorDesired(float _factor, float _duration)
        {
            this.speedMoveFade = Time.Fade(this.speedMoveFade, this.speedMoveFactor, _factor, _duration, _value => this.speedMoveFactor = _value);
        }

        public void SpeedRotationFactorDesired(float _factor, float _duration)
        {
            this.speedRotationFade = Time.Fade(this.speedRotationFade, this.speedRotationFactor, _factor, _duration, _value => this.speedRotationFactor = _value);
        }
    }
}
