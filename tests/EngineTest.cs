using System.Reflection;
using UnityEngine;

// The engine stand-in is static, so tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Starts each test on an empty engine at normal game speed.
    /// </summary>
    public abstract class EngineTest
    {
        protected EngineTest()
        {
            Engine.Reset();
            Cores.Games.Time.SpeedDesired(1f, 0f);
        }

        protected static void Run(float _seconds)
        {
            for (int frame = 0; frame < (int)System.Math.Round(_seconds * 60f); frame++)
                Engine.Frame(1f / 60f);
        }

        protected static void Press(KeyCode _key = KeyCode.Space)
        {
            Engine.Press(_key);
            Engine.Frame(1f / 60f);
            Engine.Release(_key);
        }

        protected static T Get<T>(object _target, string _field)
        {
            for (System.Type type = _target.GetType(); ; type = type.BaseType)
            {
                FieldInfo field = type.GetField(_field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (field != null)
                    return (T)field.GetValue(_target);
            }
        }
    }
}
