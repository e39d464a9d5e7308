/*
 * A projectile with three states: Disabled, flying as Bullet, or showing its Explosion. Enable
 * launches it from a position about an axis. Update moves it around the world origin each frame,
 * explodes it when it hits obstacles or food or when maxTime runs out, and destroys buildings and
 * food it touches. It stays in Explosion until Enable or Disable is called again.
 */
using UnityEngine;
using DesignPatterns;
using Cores;
using Cores.Cameras;
using Cores.Games;
using Cores.Settings;
using SmartTagsAndLayers;
using Planets.Props;
using Time = Cores.Games.Time;

namespace Players.Powers.Others
{ 
    public class FireballBullet : MonoBehaviour
    {
        private Game game;
        private Cam cam;
        private Cores.Settings.Manager settingsManager;
        private Universes.Universe universe;

        private enum States
        {
            Disabled,
            Bullet,
            Explosion
        }
        private States state;
        private float startAt;
        private Vector3 rotationAxis;

        [SerializeField]
        private GameObject bullet;
        [SerializeField]
        private GameObject explosion;
        [SerializeField]
        private float speed = 1f;
        [SerializeField]
        private float speedHardMode = 1f;
        [SerializeField]
        private float maxTime = 1f;
        [SerializeField]
        private float colliderRadius = 0.5f;
        [SerializeField]
        private AudioClip audioClip;
        private AudioSource audioSource;

        public void Enable(Vector3 _startPosition, Vector3 _rotationAxis)
        {
            // Switching back to Bullet also hides any explosion left from the previous shot.
            this.state = States.Bullet;
            this.bullet.SetActive(true);
            this.explosion.SetActive(false);
            this.transform.position = _startPosition;
            this.rotationAxis = _rotationAxis;

            this.startAt = Time.CurrentPlay;
        }

        public void Disable()
        {
            this.state = States.Disabled;
            this.bullet.SetActive(false);
            this.explosion.SetActive(false);
            // Parked at the origin while disabled.
            this.transform.position = Vector3.zero;
        }

        private void Explode()
        {
            this.state = States.Explosion;
            this.bullet.SetActive(false);
            this.explosion.SetActive(true);
            if (this.audioSource != null && settingsManager.SoundEnabled)
                this.audioSource.Play();

            this.cam.ShakeInstant(1250, 0.5f, 0.25f);
        }

        public void Awake()
        {
            this.settingsManager = Singleton<Cores.Settings.Manager>.Instance;
            this.game = Singleton<Game>.Instance;
            this.cam = Singleton<Cam>.Instance;

            if (this.audioClip)
            {
                this.audioSource = this.gameObject.AddComponent<AudioSource>();
                this.audioSource.clip = this.audioClip;
                this.audioSource.playOnAwake = false;
            }
        }

        public void Start()
        {
            this.universe = SingleMonoBehavior<Universes.Universe>.Instance;
        }

        public void Update()
        {
            // Moves only in flight and while the game is not pausing, paused, resuming or
            // auto-paused.
            if (this.state == States.Bullet && !this.game.OnStateOnPause && !this.game.OnStatePause && !this.game.OnStateOnResume & !this.game.OnStateAutoPause)
            {
                // RotateAround takes degrees, scaled by planet radius and play delta: with speed
                // 1, radius 5 and a 0.02 second frame, 1 * 5 * 0.02 * 10 = 1 degree this frame.
                // Hard mode swaps in speedHardMode.
                this.transform.RotateAround(Vector3.zero, this.rotationAxis, ((this.game.HardMode ? this.speedHardMode : this.speed) * this.universe.PlanetRadius * Time.DeltaPlay * 10f));

                Collider[] colliders = Physics.OverlapSphere(this.transform.position, this.colliderRadius, Layers.CollisionTrigger.Mask | Layers.FoodTrigger.Mask);

                // Any overlap explodes the bullet, but the loop below still handles every collider
                // found this frame.
                if (colliders.Length > 0)
                    this.Explode();

                foreach (Collider collider in colliders)
                { 
                    // Props with a DestructiveBuilding break from the bullet's current position;
                    // objects tagged as food triggers are destroyed outright.
                    if (collider.tag == "PropsTrigger")
                    {
                        DestructiveBuilding destructiveBuilding = collider.GetComponent<DestructiveBuilding>();
                        if (destructiveBuilding)
                            destructiveBuilding.Destruct(this.transform.position);
                    }
                    if (collider.tag == "FoodTrigger")
                    {
                        Destroy(collider.gameObject);
                    }
                }

                // The lifetime is measured on Time.CurrentPlay from the moment Enable was called.
                if (this.startAt + this.maxTime < Time.CurrentPlay)
                    this.Explode();
            }
        }
    }
}
