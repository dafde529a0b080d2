// Stand-in for UnityEngine.Events: UnityAction delegates and UnityEvent / UnityEvent<T0> with runtime listeners.
// Listeners are not serialized, so Instantiate gives a copy with none, as in Unity (which only copies persistent calls).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class UnityEvent
    {
        [NonSerialized] private List<UnityAction> m_Calls;

        private List<UnityAction> Calls => m_Calls ?? (m_Calls = new List<UnityAction>());

        public void AddListener(UnityAction call) { Calls.Add(call); }
        public void RemoveListener(UnityAction call) { Calls.Remove(call); }
        public void RemoveAllListeners() { Calls.Clear(); }

        /// <summary>Calls the listeners in the order added (a listener may add or remove listeners meanwhile).</summary>
        public void Invoke()
        {
            foreach (UnityAction call in Calls.ToArray()) call();
        }
    }

    [Serializable]
    public abstract class UnityEvent<T0>
    {
        [NonSerialized] private List<UnityAction<T0>> m_Calls;

        private List<UnityAction<T0>> Calls => m_Calls ?? (m_Calls = new List<UnityAction<T0>>());

        public void AddListener(UnityAction<T0> call) { Calls.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { Calls.Remove(call); }
        public void RemoveAllListeners() { Calls.Clear(); }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in Calls.ToArray()) call(arg0);
        }
    }
}
