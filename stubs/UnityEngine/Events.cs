// Stand-in for the Unity engine (UnityEngine.Events): UnityEvent and UnityEvent<T...>, lists of
// listeners added and removed at run time and called in order by Invoke. Listeners added at run
// time are not copied by Instantiate, as in Unity. (The UnityAction delegates are in Runtime.cs.)
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized] readonly List<Delegate> calls = new List<Delegate>();
        protected void Add(Delegate call) => calls.Add(call);
        protected void Remove(Delegate call) => calls.RemoveAll(c => c.Equals(call));
        protected Delegate[] Calls => calls.ToArray();
        public void RemoveAllListeners() => calls.Clear();
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Add(call);
        public void RemoveListener(UnityAction call) => Remove(call);
        public void Invoke() { foreach (UnityAction c in Calls) c(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => Add(call);
        public void RemoveListener(UnityAction<T0> call) => Remove(call);
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> c in Calls) c(arg0); }
    }
}
