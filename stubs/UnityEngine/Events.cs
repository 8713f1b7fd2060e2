// Stand-in for the Unity engine (UnityEngine.Events): UnityEvent and UnityEvent<T...>, lists of
// listeners added and removed at run time and called in order by Invoke. Listeners added at run
// time are not copied by Instantiate, as in Unity; the persistent ones that the Inspector wires (a
// method of an object by name, with a fixed argument or none) are, pointed at the clone's objects,
// and are called first. Also the editor's UnityEventTools, which wires them for the scenes built in
// code. (The UnityAction delegates are in Runtime.cs.)
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized] readonly List<Delegate> calls = new List<Delegate>();
        List<PersistentCall> persistentCalls = new List<PersistentCall>();
        protected void Add(Delegate call) => calls.Add(call);
        protected void Remove(Delegate call) => calls.RemoveAll(c => c.Equals(call));
        internal void AddPersistent(Object target, string method, object argument) => persistentCalls.Add(new PersistentCall { target = target, methodName = method, argument = argument });
        protected Delegate[] Calls => calls.ToArray();
        protected void InvokePersistent() { foreach (var p in persistentCalls.ToArray()) p.Invoke(); }
        /// <summary>Removes the run-time listeners only, as in Unity.</summary>
        public void RemoveAllListeners() => calls.Clear();
    }

    /// <summary>A listener wired in the Inspector: an object, its method's name and a fixed argument or
    /// none; one whose object is gone is skipped, as in Unity.</summary>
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

namespace UnityEditor.Events
{
    using UnityEngine.Events;

    public static class UnityEventTools
    {
        /// <summary>Wires a method of an object to the event as the Inspector does.</summary>
        public static void AddPersistentListener(UnityEvent unityEvent, UnityAction call) => unityEvent.AddPersistent(Target(call), call.Method.Name, null);

        /// <summary>Wires a method of an object taking a bool, with a fixed argument, as the Inspector does.</summary>
        public static void AddBoolPersistentListener(UnityEventBase unityEvent, UnityAction<bool> call, bool argument) => unityEvent.AddPersistent(Target(call), call.Method.Name, argument);

        static UnityEngine.Object Target(Delegate call) => call.Target as UnityEngine.Object ?? throw new ArgumentException("A persistent listener's target must be a UnityEngine.Object");
    }
}
