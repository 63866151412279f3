// Stand-in for the Unity engine's API (UnityEngine.Events): UnityAction<T0> and UnityEvent<T0>, with
// runtime listeners only (none is serialized, so a copy starts with none, as in the engine).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>Abstract in the engine; a plain class here.</summary>
    [Serializable]
    public class UnityEvent<T0>
    {
        [NonSerialized] private List<UnityAction<T0>> _listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { _listeners.Add(call); }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> listener in _listeners.ToArray())
            {
                listener(arg0);
            }
        }
    }
}
