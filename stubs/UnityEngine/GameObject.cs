// Stand-in for the Unity engine's scene objects: GameObject, Component, MonoBehaviour and Object.
// Messages are sent by reflection, as the engine does; Find walks the scene by path, shown or not.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public new string name => gameObject.name;
    }

    public class MonoBehaviour : Component
    {
    }

    public class GameObject : Object
    {
        private readonly List<Component> _components = new List<Component>();
        private bool _active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)AddComponent(typeof(Transform));
            Scene.Roots.Add(this);
        }

        public Transform transform { get; }

        public GameObject gameObject => this;

        public bool activeSelf => _active;

        public bool activeInHierarchy => _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// This stub only sets the flag. Unity also calls OnEnable or OnDisable on the object's
        /// scripts.
        /// </summary>
        public void SetActive(bool value)
        {
            _active = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            _components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : class
        {
            return _components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return new T[0];
            }
            return _components.OfType<T>()
                .Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>(includeInactive)))
                .ToArray();
        }

        /// <summary>
        /// A message that no component receives passes silently here, while Unity by default logs
        /// an error.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (var component in _components.ToArray())
            {
                var method = component.GetType().GetMethod(methodName,
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                method?.Invoke(component, null);
            }
        }

        /// <summary>
        /// Sends the message to this object and its children, skipping what is not shown when it is reached.
        /// </summary>
        public void BroadcastMessage(string methodName)
        {
            if (!activeInHierarchy)
            {
                return;
            }
            SendMessage(methodName);
            foreach (var child in transform.children.ToArray())
            {
                child.gameObject.BroadcastMessage(methodName);
            }
        }

        /// <summary>
        /// A path of a single name matches only a root object here, while Unity's Find then
        /// searches every active object by that name. This stub also returns inactive objects.
        /// </summary>
        public static GameObject Find(string path)
        {
            var names = path.Trim('/').Split('/');
            var found = Scene.Roots.FirstOrDefault(r => r.name == names[0]);
            foreach (var name in names.Skip(1))
            {
                found = found?.transform.children.FirstOrDefault(c => c.name == name)?.gameObject;
            }
            return found;
        }
    }
}
