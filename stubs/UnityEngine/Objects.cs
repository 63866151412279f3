// Stand-in for the Unity engine's API (UnityEngine): Object, GameObject, Component, Behaviour,
// MonoBehaviour and ScriptableObject, with the engine's messages sent by reflection.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private static int s_nextInstanceId = 1;
        private readonly int _instanceId = s_nextInstanceId++;
        private string _name = "";
        internal bool _destroyed;

        public string name { get { return GetName(); } set { SetName(value); } }

        internal virtual string GetName() { return _name; }
        internal virtual void SetName(string value) { _name = value; }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && !IsAlive(this); }
        public override int GetHashCode() { return _instanceId; }

        private static bool IsAlive(Object o) { return (object)o != null && !o._destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool aAlive = IsAlive(a), bAlive = IsAlive(b);
            return !aAlive || !bAlive ? aAlive == bAlive : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return IsAlive(o); }

        public static T Instantiate<T>(T original) where T : Object { return ObjectCopier.Instantiate(original); }

        /// <summary>Destroys at once (Unity waits for the end of the frame).</summary>
        public static void Destroy(Object obj)
        {
            if (IsAlive(obj))
            {
                obj.DestroyNow();
            }
        }

        internal virtual void DestroyNow()
        {
            _destroyed = true;
        }
    }

    /// <summary>Sends the engine's messages (Awake, Start, Update...) by name, at any access level.</summary>
    internal static class Messages
    {
        private static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();

        public static void Send(object target, string message)
        {
            MethodInfo method = Find(target.GetType(), message);
            if (method == null)
            {
                return;
            }
            try
            {
                // A message declared as returning IEnumerator (Unity lets Start be one and runs it
                // as a coroutine) is only invoked here, and the enumerator is dropped, so none of
                // its body runs.
                method.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                // The engine logs an exception thrown by a message and carries on.
                Debug.LogException(e.InnerException);
            }
        }

        private static MethodInfo Find(Type type, string message)
        {
            if (!s_methods.TryGetValue((type, message), out MethodInfo method))
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (Type t = type; method == null && t != null && t != typeof(Object); t = t.BaseType)
                {
                    method = t.GetMethod(message, flags, null, Type.EmptyTypes, null);
                }
                s_methods[(type, message)] = method;
            }
            return method;
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> s_live = new List<GameObject>();

        internal readonly List<Component> _components = new List<Component>();
        private readonly Transform _transform;
        private bool _activeSelf = true;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            _transform = new Transform();
            _transform._gameObject = this;
            _components.Add(_transform);
            s_live.Add(this);
            foreach (Type type in components)
            {
                AddComponent(type);
            }
        }

        public Transform transform { get { return _transform; } }
        public bool activeSelf { get { return _activeSelf; } }

        public bool activeInHierarchy
        {
            get { return _activeSelf && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            _activeSelf = value;
            ActivationChanged(was);
        }

        /// <summary>Sends Awake/OnEnable or OnDisable through the hierarchy if activeInHierarchy changed.</summary>
        internal void ActivationChanged(bool wasActiveInHierarchy)
        {
            bool now = activeInHierarchy;
            if (now != wasActiveInHierarchy)
            {
                SendActivation(now);
            }
        }

        private void SendActivation(bool active)
        {
            foreach (Component component in _components.ToArray())
            {
                if (component is Behaviour behaviour && behaviour)
                {
                    if (active)
                    {
                        behaviour.Activate();
                    }
                    else
                    {
                        behaviour.Deactivate();
                    }
                }
            }
            for (int i = 0; i < _transform.childCount; i++)
            {
                GameObject child = _transform.GetChild(i).gameObject;
                if (child._activeSelf)
                {
                    child.SendActivation(active);
                }
            }
        }

        /// <summary>Sends Awake/OnEnable to the hierarchy of a new copy if it is active.</summary>
        internal void SendActivationIfActive()
        {
            if (activeInHierarchy)
            {
                SendActivation(true);
            }
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        /// <summary>
        /// No check is made for DisallowMultipleComponent, so a second component of such a type is
        /// added, while Unity refuses it.
        /// </summary>
        public Component AddComponent(Type componentType)
        {
            // Only m_Type0 of each RequireComponent is read, while Unity also adds the second and
            // third types that the attribute can name.
            foreach (RequireComponent require in componentType.GetCustomAttributes<RequireComponent>(true))
            {
                if (require.m_Type0 != null && GetComponent(require.m_Type0) == null)
                {
                    AddComponent(require.m_Type0);
                }
            }
            Component component = AddComponentSilently(componentType);
            if (component is Behaviour behaviour && activeInHierarchy)
            {
                behaviour.Activate();
            }
            return component;
        }

        internal Component AddComponentSilently(Type componentType)
        {
            if (componentType.IsAbstract || !typeof(Component).IsAssignableFrom(componentType) || componentType == typeof(Transform))
            {
                throw new ArgumentException("Can't add component of type " + componentType.Name);
            }
            Component component = (Component)Activator.CreateInstance(componentType, true);
            component._gameObject = this;
            _components.Add(component);
            if (component is MonoBehaviour mono)
            {
                MonoBehaviour.s_live.Add(mono);
            }
            return component;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component component in _components)
            {
                if (type.IsInstanceOfType(component) && !component._destroyed)
                {
                    return component;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> result = new List<T>();
            foreach (Component component in _components)
            {
                if (component is T t && !component._destroyed)
                {
                    result.Add(t);
                }
            }
            return result.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive, true);
            return all.Length > 0 ? all[0] : default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive, false); }

        private T[] GetComponentsInChildren<T>(bool includeInactive, bool firstOnly)
        {
            List<T> result = new List<T>();
            Collect(this, includeInactive, firstOnly, result);
            return result.ToArray();
        }

        private static void Collect<T>(GameObject gameObject, bool includeInactive, bool firstOnly, List<T> result)
        {
            if (!includeInactive && !gameObject.activeInHierarchy)
            {
                return;
            }
            result.AddRange(gameObject.GetComponents<T>());
            for (int i = 0; i < gameObject._transform.childCount && !(firstOnly && result.Count > 0); i++)
            {
                Collect(gameObject._transform.GetChild(i).gameObject, includeInactive, firstOnly, result);
            }
        }

        internal override void DestroyNow()
        {
            if (activeInHierarchy)
            {
                SendActivation(false);
            }
            DestroyHierarchy();
            _transform.SetParentSilently(null);
        }

        private void DestroyHierarchy()
        {
            for (int i = _transform.childCount - 1; i >= 0; i--)
            {
                _transform.GetChild(i).gameObject.DestroyHierarchy();
            }
            for (int i = _components.Count - 1; i >= 1; i--)
            {
                _components[i].DestroyNow();
            }
            _transform._destroyed = true;
            _destroyed = true;
            s_live.Remove(this);
        }
    }

    public class Component : Object
    {
        internal GameObject _gameObject;

        public GameObject gameObject { get { return _gameObject; } }
        public Transform transform { get { return _gameObject.transform; } }

        internal override string GetName() { return _gameObject.name; }
        internal override void SetName(string value) { _gameObject.name = value; }

        public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return _gameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }

        internal override void DestroyNow()
        {
            if (this is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            if (this is Behaviour behaviour)
            {
                if (_gameObject.activeInHierarchy)
                {
                    behaviour.Deactivate();
                }
                // OnDestroy goes only to behaviours that were awoken, as in the engine.
                if (behaviour._awoken)
                {
                    Messages.Send(this, "OnDestroy");
                }
            }
            base.DestroyNow();
            _gameObject._components.Remove(this);
            if (this is MonoBehaviour mono)
            {
                MonoBehaviour.s_live.Remove(mono);
            }
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// No enabled property is offered here, unlike Unity's Behaviour.enabled, whose setter
        /// sends OnEnable or OnDisable; nothing in these classes changes _enabled after
        /// construction.
        /// </summary>
        [SerializeField] private bool _enabled = true;
        internal bool _awoken;
        private bool _onEnableSent;

        public bool isActiveAndEnabled { get { return _enabled && _gameObject != null && _gameObject.activeInHierarchy; } }

        /// <summary>The object became active in hierarchy: Awake the first time, then OnEnable.</summary>
        internal void Activate()
        {
            if (!_awoken)
            {
                _awoken = true;
                Messages.Send(this, "Awake");
            }
            if (_enabled && this)
            {
                SendOnEnable();
            }
        }

        internal void Deactivate()
        {
            if (_enabled)
            {
                SendOnDisable();
            }
        }

        private void SendOnEnable()
        {
            if (!_onEnableSent)
            {
                _onEnableSent = true;
                Messages.Send(this, "OnEnable");
            }
        }

        private void SendOnDisable()
        {
            if (_onEnableSent)
            {
                _onEnableSent = false;
                Messages.Send(this, "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Live behaviours in creation order, for EngineLoop.</summary>
        internal static readonly List<MonoBehaviour> s_live = new List<MonoBehaviour>();

        internal bool _started;
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject instance = (ScriptableObject)Activator.CreateInstance(type, true);
            instance.SendCreated();
            return instance;
        }

        internal void SendCreated()
        {
            Messages.Send(this, "Awake");
            Messages.Send(this, "OnEnable");
        }

        internal override void DestroyNow()
        {
            Messages.Send(this, "OnDisable");
            Messages.Send(this, "OnDestroy");
            base.DestroyNow();
        }
    }
}
