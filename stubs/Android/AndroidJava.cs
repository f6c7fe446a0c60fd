// Stand-in for Unity's Android bridge, AndroidJavaObject and AndroidJavaClass (outside code): the device; every call is recorded in AndroidJavaObject.Log and printed, nothing else happens; an object or string result is named after the call, other results are default.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public static readonly List<string> Log = new List<string>();

        private protected string javaName;

        public AndroidJavaObject(string className, params object[] args)
        {
            javaName = className;
            Record("new " + className + "(" + FormatArgs(args) + ")");
        }

        private protected AndroidJavaObject()
        {
        }

        public void Call(string methodName, params object[] args)
        {
            Record(CallText(methodName, args));
        }

        public T Call<T>(string methodName, params object[] args)
        {
            string text = CallText(methodName, args);
            Record(text);
            return Result<T>(text);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            string text = CallText(methodName, args);
            Record(text);
            return Result<T>(text);
        }

        public T GetStatic<T>(string fieldName)
        {
            string text = javaName + "." + fieldName;
            Record(text);
            return Result<T>(text);
        }

        private protected static void Record(string text)
        {
            Log.Add(text);
            Console.WriteLine("android: " + text);
        }

        private string CallText(string methodName, object[] args)
        {
            return javaName + "." + methodName + "(" + FormatArgs(args) + ")";
        }

        private static T Result<T>(string text)
        {
            if (typeof(T) == typeof(string))
            {
                return (T)(object)text;
            }
            if (typeof(AndroidJavaObject).IsAssignableFrom(typeof(T)))
            {
                AndroidJavaObject result = typeof(T) == typeof(AndroidJavaClass) ? new AndroidJavaClass() : new AndroidJavaObject();
                result.javaName = text;
                return (T)(object)result;
            }
            return default(T);
        }

        private static string FormatArgs(object[] args)
        {
            if (args == null)
            {
                return "";
            }
            List<string> parts = new List<string>();
            foreach (object arg in args)
            {
                if (arg == null)
                {
                    parts.Add("null");
                }
                else if (arg is string)
                {
                    parts.Add("\"" + arg + "\"");
                }
                else if (arg is AndroidJavaObject)
                {
                    parts.Add(((AndroidJavaObject)arg).javaName);
                }
                else if (arg is bool)
                {
                    parts.Add((bool)arg ? "true" : "false");
                }
                else
                {
                    parts.Add(Convert.ToString(arg, CultureInfo.InvariantCulture));
                }
            }
            return string.Join(", ", parts);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
            javaName = className;
            Record("class " + className);
        }

        internal AndroidJavaClass()
        {
        }
    }
}
