// Stand-in for the Unity engine (UnityEngine.Events): UnityEvent and UnityEvent<T...>, lists of
// listeners added and removed at run time and called in order by Invoke. Listeners added at run
// time are not copied by Instantiate, as in Unity; the Inspector's listeners (a method of an object
// by name, with a fixed argument or none, set by the host's scene code) are, pointed at the clone's
// objects, and are called first. (The UnityAction delegates are in Runtime.cs.)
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
        List<PersistentCall> persistentCalls = new List<PersistentCall>();
        internal void AddPersistent(Object target, string method, object argument) => persistentCalls.Add(new PersistentCall { target = target, methodName = method, argument = argument });
        protected Delegate[] Calls => calls.ToArray();
        protected void InvokePersistent() { foreach (var p in persistentCalls.ToArray()) p.Invoke(); }
        public void RemoveAllListeners() => calls.Clear();
    }

    /// <summary>An Inspector listener; one whose object is gone is skipped, as in Unity.</summary>
    [Serializable]
    class PersistentCall
    {
        public Object target;
        public string methodName;
        public object argument;

        public void Invoke()
        {
            if (target == null) return;
            int count = argument == null ? 0 : 1;
            var method = Array.Find(target.GetType().GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic),
                m => m.Name == methodName && m.GetParameters().Length == count) ?? throw new MissingMethodException(target.GetType().Name, methodName);
            method.Invoke(target, count == 0 ? null : new[] { argument });
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Add(call);
        public void RemoveListener(UnityAction call) => Remove(call);
        public void Invoke() { InvokePersistent(); foreach (UnityAction c in Calls) c(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => Add(call);
        public void RemoveListener(UnityAction<T0> call) => Remove(call);
        public void Invoke(T0 arg0) { InvokePersistent(); foreach (UnityAction<T0> c in Calls) c(arg0); }
    }
}
