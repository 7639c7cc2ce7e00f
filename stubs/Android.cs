// Stand-in for Unity's bridge to Android's Java classes. There is no Android: each call prints
// "<class>.<method>(<arguments>)" and returns an object named after that call. Java's number
// constants read as 0.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = args.Length == 0 ? className : className + "(" + string.Join(", ", args) + ")";
        }

        public void Call(string methodName, params object[] args)
        {
            Print(methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            // The result is an AndroidJavaObject cast to T, so asking for a string or a number
            // throws InvalidCastException here, where Unity converts the Java result.
            return (T)(object)Print(methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return (T)(object)Print(methodName, args);
        }

        public T GetStatic<T>(string fieldName)
        {
            string field = className + "." + fieldName;
            if (typeof(T).IsValueType)
            {
                return default(T);
            }
            return typeof(T) == typeof(string) ? (T)(object)field : (T)(object)new AndroidJavaObject(field);
        }

        AndroidJavaObject Print(string methodName, object[] args)
        {
            string call = className + "." + methodName + "(" + string.Join(", ", args) + ")";
            Console.WriteLine(call);
            return new AndroidJavaObject(call);
        }

        public override string ToString()
        {
            return className;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
