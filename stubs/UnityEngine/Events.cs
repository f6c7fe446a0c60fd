// Stand-in for UnityEngine.Events (outside code: the Unity engine): UnityEvent with persistent (scene-wired)
// calls, which Instantiate remaps like any reference inside a copied prefab.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
        public bool dynamic;
        public object argument;
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        public List<PersistentCall> persistentCalls = new List<PersistentCall>();

        // What the inspector does: wires a public method of a scene object. A dynamic call gets the
        // event's own arguments; otherwise the fixed argument (or none) is passed.
        public void AddPersistentListener(Object target, string methodName)
        {
            persistentCalls.Add(new PersistentCall { target = target, methodName = methodName, dynamic = true });
        }

        public void AddPersistentListener(Object target, string methodName, object argument)
        {
            persistentCalls.Add(new PersistentCall { target = target, methodName = methodName, argument = argument });
        }

        protected void InvokePersistent(object[] args)
        {
            foreach (PersistentCall call in persistentCalls.ToArray())
            {
                if (!call.target) continue;
                object[] callArgs = call.dynamic ? args : call.argument == null ? new object[0] : new[] { call.argument };
                MethodInfo method = Find(call.target.GetType(), call.methodName, callArgs);
                try
                {
                    method.Invoke(call.target, callArgs);
                }
                catch (TargetInvocationException e)
                {
                    Engine.Errors.Add(e.InnerException);
                    Console.Error.WriteLine(e.InnerException);
                }
            }
        }

        private static MethodInfo Find(Type type, string name, object[] args)
        {
            foreach (MethodInfo m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (m.Name != name || ps.Length != args.Length) continue;
                bool fits = true;
                for (int i = 0; i < ps.Length; i++)
                {
                    if (args[i] != null && !ps[i].ParameterType.IsInstanceOfType(args[i])) fits = false;
                }
                if (fits) return m;
            }
            throw new MissingMethodException(type.Name, name);
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void Invoke(T0 arg0)
        {
            InvokePersistent(new object[] { arg0 });
        }
    }
}

namespace UnityEngine.Assertions
{
    // Imported by StampManager; nothing in it is used.
    internal static class Assert { }
}
