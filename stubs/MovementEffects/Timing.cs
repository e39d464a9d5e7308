// Stand-in for More Effective Coroutines, which no package registry serves: coroutines that
// yield the Time.time to resume at, stepped once a frame by the Engine.
using System.Collections.Generic;
using System.Linq;

namespace MovementEffects
{
    public struct CoroutineHandle
    {
        internal int id;
    }

    public static class Timing
    {
        private class Routine
        {
            public IEnumerator<float> coroutine;
            public CoroutineHandle handle;
        }

        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly List<Routine> started = new List<Routine>();
        private static int lastId;

        public const float WaitForOneFrame = float.NegativeInfinity;

        public static float WaitForSeconds(float _seconds)
        {
            return UnityEngine.Time.time + _seconds;
        }

        /// <summary>
        /// Runs the coroutine to its first yield at once; the next step comes in the next frame.
        /// </summary>
        public static CoroutineHandle RunCoroutine(IEnumerator<float> _coroutine)
        {
            Routine routine = new Routine { coroutine = _coroutine, handle = new CoroutineHandle { id = ++lastId } };
            if (_coroutine.MoveNext())
                started.Add(routine);
            return routine.handle;
        }

        public static void KillCoroutines()
        {
            routines.Clear();
            started.Clear();
        }

        public static void KillCoroutines(CoroutineHandle _handle)
        {
            routines.RemoveAll(_routine => _routine.handle.id == _handle.id);
            started.RemoveAll(_routine => _routine.handle.id == _handle.id);
        }

        internal static void Step()
        {
            foreach (Routine routine in routines.ToList())
            {
                if (routines.Contains(routine) && routine.coroutine.Current <= UnityEngine.Time.time && !routine.coroutine.MoveNext())
                    routines.Remove(routine);
            }
            routines.AddRange(started);
            started.Clear();
        }
    }
}
