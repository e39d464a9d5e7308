/*
 * Throttles clicks on real time: a call returns true, and records its time, only when at least
 * clickBuffer seconds have passed since the last accepted call.
 */
using DesignPatterns;
using UnityEngine;

namespace Utils
{
    /// <summary>
    /// Lets one click through per short buffer of real time.
    /// </summary>
    public class EventSystemManager : Singleton<EventSystemManager>
    {
        [SerializeField]
        private float clickBuffer = 0.2f;
        private float lastClickTime = float.NegativeInfinity;

        public static bool ClickEnabledBuffer()
        {
            EventSystemManager manager = Instance;
            // The first call always passes, since the last time starts at negative infinity. With
            // a 0.2 buffer, calls at 1.0 and 1.1 give true, then false.
            if (Time.realtimeSinceStartup - manager.lastClickTime < manager.clickBuffer)
                return false;
            manager.lastClickTime = Time.realtimeSinceStartup;
            return true;
        }
    }
}
