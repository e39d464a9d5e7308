using Cores;
using DesignPatterns;
using Example;
using Planets.Props;
using Players;
using Universes;
using UnityEngine;
using Xunit;
using Time = Cores.Games.Time;

namespace Tests
{
    public class GameTests : EngineTest
    {
        [Fact]
        public void PlayClocksRunOnlyWhileTheGameRunsAtItsSpeed()
        {
            Game game = Singleton<Game>.Instance;
            float play = Time.CurrentPlay;
            float playReal = Time.CurrentPlayReal;
            Time.SpeedDesired(0.5f, 0f);
            Run(1f);
            Assert.Equal(0.5f / 60f, Time.DeltaPlay, 5);
            Assert.Equal(play + 0.5f, Time.CurrentPlay, 3);
            Assert.Equal(playReal + 1f, Time.CurrentPlayReal, 3);

            game.State = Game.States.Pause;
            Run(1f);
            Assert.Equal(0f, Time.DeltaPlay);
            Assert.Equal(play + 0.5f, Time.CurrentPlay, 3);
            Assert.Equal(playReal + 1f, Time.CurrentPlayReal, 3);

            game.State = Game.States.Run;
            Time.SpeedDesired(1f, 1f);
            Run(0.5f);
            Assert.InRange(Time.DeltaPlay * 60f, 0.7f, 0.8f);
        }

        [Fact]
        public void PlayerDiesOnAnObstacleOnlyWhileTheGameRuns()
        {
            Program.BuildCore("Fireball");
            Game game = Singleton<Game>.Instance;
            game.State = Game.States.Pause;
            Object.FindObjectOfType<DestructiveBuilding>().transform.position = SingleMonoBehavior<Player>.Instance.transform.position;
            Run(0.1f);
            Assert.Equal(Game.States.Pause, game.State);

            game.State = Game.States.Run;
            Engine.Frame(1f / 60f);
            Assert.Equal(Game.States.Death, game.State);
        }

        [Fact]
        public void SkinFindsItsPlayerAndUniverse()
        {
            Program.BuildCore("Ghost");
            Engine.Frame(1f / 60f);
            Skin skin = Object.FindObjectOfType<Skin>();
            Assert.Same(SingleMonoBehavior<Player>.Instance, skin.Player);
            Assert.Same(Object.FindObjectOfType<Universe>(), Get<Universe>(skin, "universe"));
        }
    }
}
