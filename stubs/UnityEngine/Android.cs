// Stands in for the Android device reached through Unity's AndroidJavaObject: every object made
// is kept in AndroidJavaObject.Made with the calls it received, so the player or a test can play
// the device's part (for instance calling a listener's Invoke("onCompletion", player)).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidCall
    {
        public string Method;
        public object[] Args;
    }

    public class AndroidJavaObject : IDisposable
    {
        public static readonly List<AndroidJavaObject> Made = new List<AndroidJavaObject>();

        public string ClassName { get; }
        public List<AndroidCall> Calls { get; } = new List<AndroidCall>();

        public AndroidJavaObject(string className, params object[] args)
        {
            ClassName = className;
            Made.Add(this);
        }

        public void Call(string methodName, params object[] args)
        {
            Calls.Add(new AndroidCall { Method = methodName, Args = args });
        }

        // Answers default(T), or a new recording object (named after the method) for an object.
        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return Answer<T>(methodName);
        }

        public T GetStatic<T>(string fieldName)
        {
            Call(fieldName);
            return Answer<T>(fieldName);
        }

        static T Answer<T>(string name)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)new AndroidJavaObject(name);
            }
            return default(T);
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }

    public class AndroidJavaProxy
    {
        internal readonly string InterfaceName;

        public AndroidJavaProxy(string javaInterface) => InterfaceName = javaInterface;

        // What Java does to a listener: calls the proxy's method of that name (private too).
        public virtual AndroidJavaObject Invoke(string methodName, params object[] args)
        {
            args = args ?? new object[0];
            for (Type t = GetType(); t != null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == methodName && m.GetParameters().Length == args.Length)
                    {
                        return m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null) as AndroidJavaObject;
                    }
                }
            }
            throw new MissingMethodException(GetType().Name, methodName);
        }
    }
}
