// The start: a console host that plays the Unity engine's part. It builds the splash and Core
// scenes as the editor would, runs frames at 60 a second and presses the power key once.
using System;
using System.Collections.Generic;
using Ambiants;
using Cores;
using DesignPatterns;
using Planets.Props;
using Players;
using Players.Powers;
using Players.Powers.Others;
using SmartTagsAndLayers;
using SplashScreens;
using Uis.Menus;
using Universes;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;

namespace Example
{
    public static class Program
    {
        /// <summary>
        /// The one planet radius for the camera height, the Universe field, the trigger places and
        /// the run angle that Print works out, so changing it moves all of them together.
        /// </summary>
        private const float planetRadius = 5f;
        /// <summary>
        /// Kept in a field so Print can report on the food item.
        /// </summary>
        private static GameObject food;
        /// <summary>
        /// The accepted power names; BuildCore's switch sends the last one, Fireball, to its
        /// default branch.
        /// </summary>
        private static readonly string[] powers = { "BulletTime", "DashSpiderweb", "Ghost", "Fireball" };

        public static int Main(string[] _args)
        {
            // With no argument the run tests BulletTime, and a name outside the list is refused
            // with exit code 1.
            string powerName = (_args.Length > 0) ? _args[0] : "BulletTime";
            if (Array.IndexOf(powers, powerName) < 0)
            {
                Console.WriteLine("Powers: " + string.Join(", ", powers));
                return 1;
            }

            Power power = null;
            // The handler runs on every scene load and builds the Core objects then, so power
            // stays null while only the splash exists and the loop's checks on it read false.
            SceneManager.sceneLoaded += (_scene, _mode) => power = BuildCore(powerName);
            Loading loading = BuildSplash();
            bool pressed = false;
            bool spent = false;
            // At 1/60 s a frame, 1200 frames give the power 20 seconds to fire and come back
            // before the run counts as failed.
            for (int frame = 1; frame <= 60 * 20; frame++)
            {
                Engine.Frame(1f / 60f);
                // Releasing right after each frame keeps a press made below in place for exactly
                // one Engine.Frame, so it is a single key down.
                Engine.Release(KeyCode.Space);
                // Waits both for the Core power and for the loading menu to close itself, and
                // presses only once.
                if (power && !pressed && !loading.gameObject.activeSelf)
                {
                    Engine.Press(KeyCode.Space);
                    pressed = true;
                }
                // Every 30th frame, twice a second, prints a status line.
                if (frame % 30 == 0)
                    Print(loading, power);
                // Stays true from the first frame the power reads below full, so the test below
                // waits for it to climb back to 1.
                spent |= power && power.PowerPercent < 1f;
                if (spent && power.PowerPercent >= 1f)
                {
                    Print(loading, power);
                    Console.WriteLine(powerName + " is ready again");
                    return 0;
                }
            }
            Console.WriteLine(powerName + " was not ready again in time");
            return 1;
        }

        /// <summary>
        /// The splash scene: the splash screen with its fake loading picture, and the menu manager
        /// holding the closed Loading menu. Returns that menu.
        /// </summary>
        public static Loading BuildSplash()
        {
            GameObject splash = Closed("SplashScreen", null);
            Add<SplashScreen>(splash, "fakeLoading", Closed("FakeLoading", splash.transform), "minTimeLoadingMenu", 1f);
            GameObject manager = Closed("Manager", null);
            GameObject menu = Closed("Loading", manager.transform);
            Loading loading = Add<Loading>(menu, "present", Closed("Present", menu.transform));
            // The Loading menu goes into the manager's list, where Manager.Loader<Loading>() finds
            // it by its component.
            Add<MenuBuilders.Manager>(manager, "menus", new List<GameObject> { menu });
            manager.SetActive(true);
            splash.SetActive(true);
            return loading;
        }

        /// <summary>
        /// The Core scene: the game, camera, music and planet, a prop, a food item and a web on the
        /// player's way, then the player with the named power. Returns the power.
        /// </summary>
        public static Power BuildCore(string _power)
        {
            Build<Game>("Game");
            GameObject camera = Closed("Camera", null);
            // Set before activation because Cam's Awake takes this position as the rest point it
            // shakes about.
            camera.transform.position = new Vector3(0f, planetRadius, -15f);
            Add<Cores.Cameras.Cam>(camera);
            Add<BloomOptimized>(camera, "enabled", false);
            Add<MotionBlur>(camera, "enabled", false);
            Add<Cores.Cameras.ImageEffects.Ghost>(camera);
            camera.SetActive(true);
            Build<Ambient>("Ambient", "music", new AudioClip());
            Build<Universe>("Universe", "planetRadius", planetRadius);
            // Only the prop sits on the collision layer that Player.InCollision tests, so reaching
            // it kills a running player whose collision is on, while the food and the web use
            // other layers.
            GameObject prop = Trigger("Prop", 35f, Layers.CollisionTrigger, "PropsTrigger");
            Add<DestructiveBuilding>(prop);
            prop.SetActive(true);
            food = Trigger("Food", 45f, Layers.FoodTrigger, "FoodTrigger");
            food.SetActive(true);
            // The player's default speed is 10° a second, so it reaches the web's center after
            // about 1.8 s of play, the prop's after 3.5 s and the food's after 4.5 s.
            GameObject web = Trigger("Spiderweb", 18f, Layers.PowerTrigger, "Untagged");
            GameObject webPicture = Closed("Web", web.transform);
            webPicture.SetActive(true);
            Add<Spiderweb>(web, "web", webPicture, "audioClipTear", new AudioClip());
            web.SetActive(true);

            GameObject player = Closed("Player", null);
            // Surface(0) is the planet's top, (0, 5, 0), the start from which every Surface angle
            // is measured along the player's forward path.
            player.transform.position = Surface(0f);
            Add<PlayerComponentsManager>(player, "animator", Add<Animator>(player));
            Add<Player>(player);
            Add<Skin>(player);
            // The curve rises from 0 to 1 at 0.5 and falls back to 0; with the linear Evaluate,
            // 0.25 gives 0.5.
            AnimationCurve pulse = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 1f), new Keyframe(1f, 0f));
            Power power;
            switch (_power)
            {
                case "BulletTime":
                    power = Add<BulletTime>(player, "powerDuration", 1f, "timeSpeedFadeDuration", 0.5f, "bloomIntensityCurve", pulse);
                    break;
                case "DashSpiderweb":
                    power = Add<DashSpiderweb>(player, "powerDuration", 0.25f, "motionBlurAmoutCurve", pulse);
                    break;
                case "Ghost":
                    power = Add<Players.Powers.Ghost>(player, "powerDuration", 4f, "ghostMaterial", new Material());
                    break;
                // Main has already refused unknown names, so only "Fireball" reaches this branch
                // from there; a direct call with any other name also builds a Fireball.
                default:
                    // The prefab's parent stays closed, so the prefab is never active in the
                    // hierarchy, even after its own SetActive(true).
                    GameObject prefab = Closed("FireballBullet", Closed("Prefabs", null).transform);
                    Add<FireballBullet>(prefab, "bullet", Closed("Bullet", prefab.transform), "explosion", Closed("Explosion", prefab.transform), "audioClip", new AudioClip());
                    prefab.SetActive(true);
                    power = Add<Fireball>(player, "powerDuration", 0.5f, "fireballBullet", prefab.GetComponent<FireballBullet>());
                    break;
            }
            // The reload time and clips come after the switch because every power takes them, and
            // the player is still closed, so they are set before activation.
            Set(power, "powerReloadDuration", 0.5f, "audioClipActivate", new AudioClip(), "audioClipLoop", new AudioClip(), "audioClipDeactivate", new AudioClip(), "audioClipReset", new AudioClip());
            player.SetActive(true);
            return power;
        }

        private static void Print(Loading _loading, Power _power)
        {
            Player player = SingleMonoBehavior<Player>.Instance;
            string line = string.Format("t={0:0.00} scene={1} loading={2}", UnityEngine.Time.time, SceneManager.GetActiveScene().name, _loading.gameObject.activeSelf ? "open" : "closed");
            if (player)
            {
                // The arc cosine of the height gives the angle run from the top: at 35° y is 5·cos
                // 35° ≈ 4.10, which prints 35, and past 180° the value counts back down. The clamp
                // keeps float error beyond ±1 from giving NaN.
                float ran = (float)(Math.Acos(Math.Clamp(player.transform.position.y / planetRadius, -1f, 1f)) / Mathf.Deg2Rad);
                // The speed prints DeltaPlay as a multiple of a 1/60 s frame, so 1.00 at normal
                // speed and 0.50 at half. Tearing leaves the web's own object active, so it is
                // always found and Activated tells up from torn.
                line += string.Format(" state={0} power={1:0.00} speed={2:0.00} pitch={3:0.00} ran={4:0}deg obstacle={5} prop={6} food={7} web={8}",
                    Singleton<Game>.Instance.State, _power.PowerPercent, Cores.Games.Time.DeltaPlay * 60f, SingleMonoBehavior<Ambient>.Instance.GetComponent<AudioSource>().pitch, ran,
                    player.InCollision ? "overlapped" : "clear", UnityEngine.Object.FindObjectOfType<DestructiveBuilding>() ? "standing" : "destroyed",
                    food ? "there" : "destroyed", UnityEngine.Object.FindObjectOfType<Spiderweb>().Activated ? "up" : "torn");
            }
            Console.WriteLine(line);
        }

        /// <summary>
        /// Objects start inactive so their fields can be filled before activation, which in Unity
        /// is when a component's Awake runs.
        /// </summary>
        private static GameObject Closed(string _name, Transform _parent)
        {
            GameObject gameObject = new GameObject(_name);
            gameObject.SetActive(false);
            gameObject.transform.SetParent(_parent);
            return gameObject;
        }

        private static T Build<T>(string _name, params object[] _fields) where T : Component
        {
            GameObject gameObject = Closed(_name, null);
            T component = Add<T>(gameObject, _fields);
            gameObject.SetActive(true);
            return component;
        }

        /// <summary>
        /// A closed trigger on the player's way, _degrees ahead of the player's start.
        /// </summary>
        public static GameObject Trigger(string _name, float _degrees, Layer _layer, string _tag)
        {
            // Left closed so the caller can add the prop's or the web's component before opening
            // it.
            GameObject trigger = Closed(_name, null);
            trigger.transform.position = Surface(_degrees);
            trigger.layer = _layer.Index;
            trigger.tag = _tag;
            // A 0.3 radius against the player's 0.3 means overlap within 0.6 units, about 6.9° of
            // arc on either side on this planet.
            Add<SphereCollider>(trigger, "radius", 0.3f);
            return trigger;
        }

        private static Vector3 Surface(float _degrees)
        {
            // From the top toward +z: 90° gives (0, 0, 5) and 180° gives the bottom, (0, -5, 0).
            float radians = _degrees * Mathf.Deg2Rad;
            return new Vector3(0f, planetRadius * Mathf.Cos(radians), planetRadius * Mathf.Sin(radians));
        }

        public static T Add<T>(GameObject _gameObject, params object[] _fields) where T : Component
        {
            T component = _gameObject.AddComponent<T>();
            Set(component, _fields);
            return component;
        }

        private static void Set(object _target, params object[] _fields)
        {
            // Names and values alternate; an odd count makes the last _fields[i + 1] read past the
            // end and throw.
            for (int i = 0; i < _fields.Length; i += 2)
                Engine.Set(_target, (string)_fields[i], _fields[i + 1]);
        }
    }
}
