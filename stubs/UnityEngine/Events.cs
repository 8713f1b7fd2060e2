// Stand-in for the Unity engine (UnityEngine.Events): UnityEvent and UnityEvent<T...>, lists of
// listeners added and removed at run time and called in order by Invoke. Listeners added at run
// time are not copied by Instantiate, as in Unity; the persistent ones that the Inspector wires (a
// target object and its method's name) are, pointed at the clone's objects, and called first.
// Also the editor's UnityEventTools.AddPersistentListener, for the scenes built in code.
// (The UnityAction delegates are in Runtime.cs.)
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    /// <summary>A listener wired in the Inspector: the object and the name of its method.</summary>
    [Serializable]
    internal class PersistentCall
    {
        public Object target;
        public string methodName;
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized] readonly List<Delegate> calls = new List<Delegate>();
        protected void Add(Delegate call) => calls.Add(call);
        protected void Remove(Delegate call) => calls.RemoveAll(c => c.Equals(call));
        protected Delegate[] Calls => calls.ToArray();
        /// <summary>Removes the run-time listeners only, as in Unity.</summary>
        public void RemoveAllListeners() => calls.Clear();
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        [SerializeField] internal List<PersistentCall> persistentCalls = new List<PersistentCall>();
        public void AddListener(UnityAction call) => Add(call);
        public void RemoveListener(UnityAction call) => Remove(call);
        public void Invoke()
        {
            var persistent = persistentCalls.Where(p => p.target).Select(p => (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), p.target, p.methodName)).ToArray();
            foreach (UnityAction c in persistent.Concat(Calls)) c();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => Add(call);
        public void RemoveListener(UnityAction<T0> call) => Remove(call);
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> c in Calls) c(arg0); }
    }
}

namespace UnityEditor.Events
{
    using UnityEngine.Events;

    public static class UnityEventTools
    {
        /// <summary>Wires a method of an object to the event as the Inspector does.</summary>
        public static void AddPersistentListener(UnityEvent unityEvent, UnityAction call)
        {
            if (!(call.Target is UnityEngine.Object target)) throw new ArgumentException("A persistent listener's target must be a UnityEngine.Object");
            unityEvent.persistentCalls.Add(new PersistentCall { target = target, methodName = call.Method.Name });
        }
    }
}
