// Stand-in for the Unity engine's API (UnityEngine.Events): UnityAction and UnityEvent, with
// runtime listeners only (none is serialized, so a copy starts with none, as in the engine).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class UnityEvent
    {
        [NonSerialized] private List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { _listeners.Add(call); }
        public void RemoveListener(UnityAction call) { _listeners.Remove(call); }

        public void Invoke()
        {
            foreach (UnityAction listener in _listeners.ToArray())
            {
                listener();
            }
        }
    }

    /// <summary>Abstract in the engine; a plain class here.</summary>
    [Serializable]
    public class UnityEvent<T0>
    {
        [NonSerialized] private List<UnityAction<T0>> _listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { _listeners.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { _listeners.Remove(call); }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> listener in _listeners.ToArray())
            {
                listener(arg0);
            }
        }
    }
}
