// Stand-in for Unity's object model: objects, components, behaviours and game objects, kept in
// the Engine's scene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object _object)
        {
            return _object != null && !_object.destroyed;
        }

        /// <summary>
        /// Copies the whole game object with its children and components. Fields that point inside
        /// the original point to the copy.
        /// </summary>
        public static T Instantiate<T>(T _original) where T : Object
        {
            Component component = _original as Component;
            GameObject original = component != null ? component.gameObject : _original as GameObject;
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, null, copies);
            foreach (Component clone in copies.Values.OfType<Component>())
            {
                for (Type type = clone.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        Object value = field.GetValue(clone) as Object;
                        if (value != null && copies.ContainsKey(value))
                            field.SetValue(clone, copies[value]);
                    }
                }
            }
            Engine.Awaken(copy);
            return (T)copies[_original];
        }

        private static GameObject Copy(GameObject _original, Transform _parent, Dictionary<Object, Object> _copies)
        {
            GameObject copy = new GameObject(_original.name);
            copy.tag = _original.tag;
            copy.layer = _original.layer;
            copy.active = _original.active;
            copy.transform.position = _original.transform.position;
            copy.transform.forward = _original.transform.forward;
            copy.transform.right = _original.transform.right;
            copy.transform.SetParent(_parent);
            _copies[_original] = copy;
            _copies[_original.transform] = copy.transform;
            foreach (Component component in _original.components.Where(_component => !(_component is Transform)))
            {
                Component clone = (Component)component.MemberwiseClone();
                clone.owner = copy;
                clone.awoken = clone.started = false;
                copy.components.Add(clone);
                _copies[component] = clone;
            }
            foreach (Transform child in _original.transform.children)
                Copy(child.gameObject, copy.transform, _copies);
            return copy;
        }

        /// <summary>
        /// Destroys at once: a game object with its children, or one component. OnDestroy runs on
        /// each component that was awake.
        /// </summary>
        public static void Destroy(Object _object)
        {
            if (!_object)
                return;
            _object.destroyed = true;
            Component component = _object as Component;
            if (component != null)
            {
                component.gameObject.components.Remove(component);
                if (component.awoken)
                    Engine.Send(component, "OnDestroy");
                return;
            }
            GameObject gameObject = (GameObject)_object;
            Engine.objects.Remove(gameObject);
            gameObject.transform.SetParent(null);
            foreach (Transform child in gameObject.transform.children.ToList())
                Destroy(child.gameObject);
            foreach (Component part in gameObject.components)
            {
                part.destroyed = true;
                if (part.awoken)
                    Engine.Send(part, "OnDestroy");
            }
        }

        public static void DontDestroyOnLoad(Object _object)
        {
            Component component = _object as Component;
            (component != null ? component.gameObject : (GameObject)_object).kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.objects.Where(_object => _object.activeInHierarchy).SelectMany(_object => _object.components).OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        internal GameObject owner;
        internal bool awoken;
        internal bool started;

        public GameObject gameObject { get { return this.owner; } }
        public Transform transform { get { return this.owner.transform; } }
        public string tag { get { return this.owner.tag; } }

        public T GetComponent<T>()
        {
            return this.owner.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool kept;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string _name)
        {
            this.name = _name;
            this.components.Add(new Transform { owner = this });
            Engine.objects.Add(this);
        }

        public Transform transform { get { return (Transform)this.components[0]; } }
        public bool activeSelf { get { return this.active; } }
        public bool activeInHierarchy { get { return this.active && !this.destroyed && (this.transform.parent == null || this.transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool _value)
        {
            this.active = _value;
            Engine.Awaken(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)this.AddComponent(typeof(T));
        }

        private Component AddComponent(Type _type)
        {
            foreach (RequireComponent require in _type.GetCustomAttributes<RequireComponent>(true))
            {
                if (!this.components.Any(_component => require.type.IsInstanceOfType(_component)))
                    this.AddComponent(require.type);
            }
            Component component = (Component)Activator.CreateInstance(_type);
            component.owner = this;
            this.components.Add(component);
            Engine.Awaken(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return this.components.OfType<T>().FirstOrDefault();
        }
    }
}
