using Ambiants;
using Cores;
using Cores.Cameras;
using DesignPatterns;
using Example;
using Planets.Props;
using Players;
using Players.Powers.Others;
using SmartTagsAndLayers;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;
using Time = Cores.Games.Time;

namespace Tests
{
    public class PowersTests : EngineTest
    {
        private Power power;
        private Player player;
        private Game game;

        private void Build(string _power)
        {
            this.power = Program.BuildCore(_power);
            Engine.Frame(1f / 60f);
            this.player = SingleMonoBehavior<Player>.Instance;
            this.game = Singleton<Game>.Instance;
        }

        [Fact]
        public void BulletTimeSlowsTheGameThenRestoresIt()
        {
            this.Build("BulletTime");
            AudioSource music = SingleMonoBehavior<Ambient>.Instance.GetComponent<AudioSource>();
            Cam cam = Singleton<Cam>.Instance;
            Vector3 rest = cam.transform.position;
            Press();
            Run(0.25f);
            Assert.True(cam.GetComponent<BloomOptimized>().enabled);
            Assert.NotEqual(rest, cam.transform.position);

            Run(0.35f);
            Assert.Equal(0.25f / 60f, Time.DeltaPlay, 5);
            Assert.Equal(2f, Get<float>(this.player, "speedRotationFactor"));
            Assert.Equal(0.5f, music.pitch);

            Run(1f);
            Assert.Equal(1f / 60f, Time.DeltaPlay, 5);
            Assert.Equal(1f, Get<float>(this.player, "speedRotationFactor"));
            Assert.Equal(1f, music.pitch);
            Assert.Equal(rest, cam.transform.position);
        }

        [Fact]
        public void DeathSnapsBulletTimeBack()
        {
            this.Build("BulletTime");
            Press();
            Run(0.6f);
            this.game.State = Game.States.Death;
            Engine.Frame(1f / 60f);
            Assert.Equal(1f, Get<float>(this.player, "speedRotationFactor"));
            Assert.Equal(1f, SingleMonoBehavior<Ambient>.Instance.GetComponent<AudioSource>().pitch);
        }

        [Fact]
        public void DashSpeedsThePlayerAndTearsTheWebsItMeets()
        {
            this.Build("DashSpiderweb");
            Spiderweb web = Object.FindObjectOfType<Spiderweb>();
            web.transform.position = this.player.transform.position;
            float start = this.player.transform.position.z;
            Run(0.1f);
            float walked = this.player.transform.position.z - start;
            Press();
            Run(0.1f);
            Assert.True(this.player.transform.position.z - start - walked > 2f * walked);
            Assert.False(web.Activated);
            Assert.False(Get<GameObject>(web, "web").activeSelf);
            Assert.True(web.GetComponent<AudioSource>().isPlaying);
            Assert.True(Singleton<Cam>.Instance.GetComponent<MotionBlur>().enabled);

            this.game.State = Game.States.Death;
            Engine.Frame(1f / 60f);
            Assert.Equal(1f, Get<float>(this.player, "speedMoveFactor"));
        }

        [Fact]
        public void GhostPassesThroughObstaclesUntilClearOfThem()
        {
            this.Build("Ghost");
            Engine.Set(this.player, "speed", 0f);
            Engine.Set(this.power, "powerDuration", 0.5f);
            GameObject prop = Object.FindObjectOfType<DestructiveBuilding>().gameObject;
            Cores.Cameras.ImageEffects.Ghost look = Singleton<Cam>.Instance.GetComponent<Cores.Cameras.ImageEffects.Ghost>();
            Press();
            prop.transform.position = this.player.transform.position;
            Run(1f);
            Assert.Equal(Game.States.Run, this.game.State);
            Assert.Equal(0.1f, look.intensity, 5);

            prop.transform.position = Vector3.zero;
            Run(0.6f);
            Assert.Equal(0.5f, look.intensity, 5);
            prop.transform.position = this.player.transform.position;
            Engine.Frame(1f / 60f);
            Assert.Equal(Game.States.Death, this.game.State);
        }

        [Fact]
        public void FireballDestroysThePropAhead()
        {
            this.Build("Fireball");
            Press();
            Run(0.3f);
            FireballBullet bullet = Get<FireballBullet>(this.power, "fireballBulletInstanciate");
            Assert.Null(Object.FindObjectOfType<DestructiveBuilding>());
            Assert.True(Get<GameObject>(bullet, "explosion").activeSelf);
            Assert.True(bullet.GetComponent<AudioSource>().isPlaying);
        }

        [Fact]
        public void FireballDestroysFoodInItsWay()
        {
            this.Build("Fireball");
            GameObject food = Program.Trigger("Food", 20f, Layers.FoodTrigger, "FoodTrigger");
            food.SetActive(true);
            Press();
            Run(0.3f);
            Assert.False(food);
            Assert.NotNull(Object.FindObjectOfType<DestructiveBuilding>());
        }

        [Fact]
        public void FireballHaltsWhilePausedAndExplodesAfterMaxTime()
        {
            this.Build("Fireball");
            GameObject prop = Object.FindObjectOfType<DestructiveBuilding>().gameObject;
            prop.transform.position = Vector3.zero;
            Press();
            FireballBullet bullet = Get<FireballBullet>(this.power, "fireballBulletInstanciate");
            Vector3 position = bullet.transform.position;
            this.game.State = Game.States.Pause;
            prop.transform.position = position;
            Run(0.2f);
            Assert.Equal(position, bullet.transform.position);
            Assert.True(prop.activeSelf);

            prop.transform.position = Vector3.zero;
            this.game.State = Game.States.Run;
            Engine.Frame(1f / 60f);
            float step = Vector3.Distance(position, bullet.transform.position);
            position = bullet.transform.position;
            Engine.Set(this.game, "hardMode", true);
            Engine.Set(bullet, "speedHardMode", 3f);
            Engine.Frame(1f / 60f);
            Assert.Equal(3f * step, Vector3.Distance(position, bullet.transform.position), 3);

            Assert.False(Get<GameObject>(bullet, "explosion").activeSelf);
            Run(1f);
            Assert.True(Get<GameObject>(bullet, "explosion").activeSelf);
        }
    }
}
