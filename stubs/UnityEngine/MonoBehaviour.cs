// Stands in for Unity's MonoBehaviour: the messages (Awake, Start, Update, OnApplicationQuit) found
// by reflection, private ones too, and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Finds only parameterless messages, by reflection, cached per type and name; a Start that
    /// returns IEnumerator is only called, its body never run, unlike Unity, which runs it as a
    /// coroutine.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return Coroutine.Start(this, routine);
        }

        public void StopAllCoroutines() => Coroutine.StopAll(this);


        // Calls the message if the script has it.
        internal void Send(string message)
        {
            Find(GetType(), message)?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        static MethodInfo Find(Type type, string message)
        {
            if (messages.TryGetValue((type, message), out MethodInfo found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (found != null)
                {
                    break;
                }
            }
            messages[(type, message)] = found;
            return found;
        }
    }
}
