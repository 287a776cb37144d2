// Stand-in for Unity's UnityEvents: runtime listeners (AddListener) and persistent calls (what the
// inspector wires in a scene or prefab file; the host's scene setup adds them). Instantiate copies
// the persistent calls, pointing them at the copy, and not the runtime listeners, as Unity does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public abstract class UnityEventBase
    {
        internal sealed class PersistentCall
        {
            public Object Target;
            public string Method;
            public object[] Arguments;
        }

        internal List<PersistentCall> Persistent = new List<PersistentCall>();
        private readonly List<Delegate> _listeners = new List<Delegate>();

        // An inspector-wired call: the named method of target, with the event's arguments, or with
        // the fixed arguments given.
        public void AddPersistentListener(Object target, string methodName, params object[] arguments)
        {
            // Unity has no such runtime method (persistent calls are set in the editor) and a
            // persistent call there holds at most one fixed argument; here any number are kept and
            // passed.
            Persistent.Add(new PersistentCall { Target = target, Method = methodName, Arguments = arguments.Length == 0 ? null : arguments });
        }

        internal void CopyPersistentFrom(UnityEventBase other, Func<Object, Object> remap)
        {
            Persistent = other.Persistent.Select(p => new PersistentCall { Target = remap(p.Target), Method = p.Method, Arguments = p.Arguments }).ToList();
        }

        protected void AddDelegate(Delegate d)
        {
            if (d != null)
            {
                _listeners.Add(d);
            }
        }

        protected void RemoveDelegate(Delegate d)
        {
            // Only the first match is removed, whereas Unity's RemoveListener removes every
            // runtime listener with the same target and method.
            int i = _listeners.FindIndex(x => x.Equals(d));
            if (i >= 0)
            {
                _listeners.RemoveAt(i);
            }
        }

        public void RemoveAllListeners()
        {
            _listeners.Clear();
        }

        // A listener's exception reaches the caller of Invoke as the listener threw it.
        private static void Run(Func<object> call)
        {
            try
            {
                call();
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        protected void InvokeAll(object[] args)
        {
            foreach (PersistentCall call in Persistent.ToArray())
            {
                if (!call.Target)
                {
                    continue;
                }
                object[] callArgs = call.Arguments ?? args;
                // Unity resolves a persistent method by its parameter types and listener mode;
                // this stub takes the first method with that name and argument count, else a
                // parameterless one.
                MethodInfo m = call.Target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == call.Method && x.GetParameters().Length == callArgs.Length)
                    ?? call.Target.GetType().GetMethod(call.Method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                if (m == null)
                {
                    Debug.LogError("UnityEvent: no method " + call.Method + " on " + call.Target.GetType().Name);
                    continue;
                }
                Run(() => m.Invoke(call.Target, m.GetParameters().Length == 0 ? null : callArgs));
            }
            foreach (Delegate d in _listeners.ToArray())
            {
                Run(() => d.DynamicInvoke(args));
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            AddDelegate(call);
        }

        public void RemoveListener(UnityAction call)
        {
            RemoveDelegate(call);
        }

        public void Invoke()
        {
            InvokeAll(Array.Empty<object>());
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            AddDelegate(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            RemoveDelegate(call);
        }

        public void Invoke(T0 arg0)
        {
            InvokeAll(new object[] { arg0 });
        }
    }
}
