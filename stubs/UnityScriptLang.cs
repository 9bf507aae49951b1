// Stand-in for UnityScript.Lang, the runtime library of the engine's UnityScript compiler: the
// dynamic Array, the reflection helpers that decompiled UnityScript calls (UnityRuntimeServices)
// and the built-in parseInt. Only the members the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityScript.Lang
{
    /// <summary>A growable list of objects, as UnityScript's Array.</summary>
    public class Array
    {
        private readonly List<object> items = new List<object>();

        public Array()
        {
        }

        public Array(params object[] values)
        {
            items.AddRange(values);
        }

        public int length
        {
            get { return items.Count; }
        }

        /// <summary>Writing past the end grows the array, filling the gap with null.</summary>
        public object this[int index]
        {
            get { return items[index]; }
            set
            {
                while (items.Count <= index)
                {
                    items.Add(null);
                }
                items[index] = value;
            }
        }

        public int push(object value)
        {
            items.Add(value);
            return items.Count;
        }

        public void RemoveAt(int index)
        {
            items.RemoveAt(index);
        }

        /// <summary>Copies the elements into a new built-in array of the given element type.</summary>
        public System.Array ToBuiltin(Type type)
        {
            System.Array result = System.Array.CreateInstance(type, items.Count);
            for (int i = 0; i < items.Count; i++)
            {
                result.SetValue(items[i], i);
            }
            return result;
        }

        public static explicit operator Array(System.Array builtin)
        {
            Array result = new Array();
            foreach (object value in builtin)
            {
                result.items.Add(value);
            }
            return result;
        }
    }

    /// <summary>The late-bound calls that the UnityScript compiler emitted for untyped code.</summary>
    public static class UnityRuntimeServices
    {
        public static object GetProperty(object target, string name)
        {
            Type type = target.GetType();
            PropertyInfo property = type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
            if (property != null)
            {
                return property.GetValue(target, null);
            }
            FieldInfo field = type.GetField(name, BindingFlags.Public | BindingFlags.Instance);
            if (field == null)
            {
                throw new MissingMemberException(type.Name, name);
            }
            return field.GetValue(target);
        }

        /// <summary>
        /// Calls the named public method. A method that returns IEnumerator on a script (an instance
        /// of scriptBaseType, a MonoBehaviour) is started as a coroutine, as UnityScript did.
        /// </summary>
        public static object Invoke(object target, string name, object[] args, Type scriptBaseType)
        {
            MethodInfo method = null;
            foreach (MethodInfo candidate in target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
            {
                if (candidate.Name == name && candidate.GetParameters().Length == args.Length)
                {
                    method = candidate;
                    break;
                }
            }
            if (method == null)
            {
                throw new MissingMethodException(target.GetType().Name, name);
            }
            object result = method.Invoke(target, args);
            if (result is IEnumerator routine && scriptBaseType.IsInstanceOfType(target))
            {
                return ((UnityEngine.MonoBehaviour)target).StartCoroutine(routine);
            }
            return result;
        }

        public static IEnumerator GetEnumerator(object collection)
        {
            return ((IEnumerable)collection).GetEnumerator();
        }

        /// <summary>
        /// A for-in loop calls this after the loop variable may have changed, to write it back
        /// into the collection. The loops here walk Transform children, which are references, so
        /// there is nothing to write back.
        /// </summary>
        public static void Update(IEnumerator enumerator, object newValue)
        {
        }
    }

    /// <summary>UnityScript's global functions.</summary>
    public static class UnityBuiltins
    {
        public static int parseInt(string value)
        {
            return int.Parse(value, CultureInfo.InvariantCulture);
        }

        public static int parseInt(int value)
        {
            return value;
        }
    }
}
