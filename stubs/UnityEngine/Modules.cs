// Stand-in for the Unity modules that the scripts use: events, UI widgets, scene loading, video
// clips and the event system.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 _arg0);
    public delegate void UnityAction<T0, T1>(T0 _arg0, T1 _arg1);

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction _call)
        {
            this.listeners.Add(_call);
        }

        public void Invoke()
        {
            foreach (UnityAction listener in this.listeners.ToList())
                listener();
        }
    }

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> _call)
        {
            this.listeners.Add(_call);
        }

        public void Invoke(T0 _arg0)
        {
            foreach (UnityAction<T0> listener in this.listeners.ToList())
                listener(_arg0);
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class Toggle : MonoBehaviour
    {
        public Events.UnityEvent<bool> onValueChanged = new Events.UnityEvent<bool>();
        private bool on;

        public bool isOn
        {
            get { return this.on; }
            set
            {
                if (value != this.on)
                {
                    this.on = value;
                    this.onValueChanged.Invoke(value);
                }
            }
        }
    }

    public class Dropdown : MonoBehaviour
    {
        private GameObject list;

        public void Show()
        {
            if (!this.list)
            {
                this.list = new GameObject("Dropdown List");
                this.list.transform.SetParent(this.transform);
            }
        }

        public void Hide()
        {
            Destroy(this.list);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        internal static Scene activeScene;

        /// <summary>
        /// The host builds the loaded scene's objects in this event.
        /// </summary>
        public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene()
        {
            return activeScene;
        }

        /// <summary>
        /// Loads at once. Single destroys every root object not kept by DontDestroyOnLoad.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string _sceneName, LoadSceneMode _mode)
        {
            if (_mode == LoadSceneMode.Single)
            {
                foreach (GameObject root in Engine.objects.Where(_object => _object.transform.parent == null && !_object.kept).ToList())
                    Object.Destroy(root);
                activeScene = new Scene { name = _sceneName };
            }
            if (sceneLoaded != null)
                sceneLoaded(new Scene { name = _sceneName }, _mode);
            return new AsyncOperation();
        }
    }
}

namespace UnityEngine.Video
{
    public class VideoClip : Object
    {
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
    }
}
