using Cores;
using DesignPatterns;
using Example;
using Players;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The power cycle, through DashSpiderweb: active 0.25 s, recharging 0.5 s.
    /// </summary>
    public class PowerTests : EngineTest
    {
        private readonly Power power;

        public PowerTests()
        {
            this.power = Program.BuildCore("DashSpiderweb");
            Engine.Frame(1f / 60f);
        }

        private bool Playing(string _source)
        {
            return Get<AudioSource>(this.power, _source).isPlaying;
        }

        [Fact]
        public void PowerFallsThenRechargesIgnoringPresses()
        {
            Press();
            Assert.True(this.Playing("audioSourceActivate") && this.Playing("audioSourceLoop"));
            Run(0.1f);
            float percent = this.power.PowerPercent;
            Assert.InRange(percent, 0.4f, 0.7f);
            Press();
            Assert.True(this.power.PowerPercent < percent);

            Run(0.15f);
            Assert.InRange(this.power.PowerPercent, 0f, 0.05f);
            Assert.True(this.Playing("audioSourceDeactivate"));
            Run(0.25f);
            percent = this.power.PowerPercent;
            Assert.InRange(percent, 0.4f, 0.6f);
            Press();
            Assert.True(this.power.PowerPercent > percent);

            Run(0.3f);
            Assert.Equal(1f, this.power.PowerPercent);
            Assert.True(this.Playing("audioSourceReset"));
            Assert.False(this.Playing("audioSourceLoop"));
        }

        [Fact]
        public void PowerIgnoresPressesUnlessTheGameRuns()
        {
            Singleton<Game>.Instance.State = Game.States.Pause;
            Press();
            Run(0.1f);
            Assert.Equal(1f, this.power.PowerPercent);
        }

        [Fact]
        public void PowerIsSilentWithSoundOff()
        {
            Engine.Set(Singleton<Cores.Settings.Manager>.Instance, "soundEnabled", false);
            Press();
            Run(0.8f);
            Assert.Equal(1f, this.power.PowerPercent);
            foreach (string source in new[] { "audioSourceActivate", "audioSourceLoop", "audioSourceDeactivate", "audioSourceReset" })
                Assert.False(this.Playing(source));
        }

        [Fact]
        public void DeathWhileActiveResetsThePower()
        {
            Press();
            Run(0.1f);
            Singleton<Game>.Instance.State = Game.States.Death;
            Engine.Frame(1f / 60f);
            Assert.Equal(1f, this.power.PowerPercent);
            Assert.False(this.Playing("audioSourceLoop"));
        }
    }
}
