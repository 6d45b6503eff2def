// Stand-in for Unity's bridge to Java (AndroidJavaObject, AndroidJavaClass, AndroidJNI): a Java
// class a.b.C is the C# class a.b.C of stubs/Android (a nested class a.b.C$D is a.b.C.D), called
// by reflection. Objects handed to Java are unwrapped; objects handed back are wrapped again.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject : IDisposable
    {
        private readonly Type type;
        private readonly object target;

        public AndroidJavaObject(string className, params object[] args)
        {
            type = AndroidJNI.ClassFor(className);
            target = Activator.CreateInstance(type, Unwrap(args));
        }

        protected AndroidJavaObject(Type type, object target)
        {
            this.type = type;
            this.target = target;
        }

        public void Call(string methodName, params object[] args)
        {
            Invoke(target, methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Wrap<T>(Invoke(target, methodName, args));
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Invoke(null, methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Wrap<T>(Invoke(null, methodName, args));
        }

        public T GetStatic<T>(string fieldName)
        {
            return Wrap<T>(type.GetField(fieldName).GetValue(null));
        }

        /// <summary>
        /// Dispose does nothing here, unlike Unity, which releases the Java object the wrapper
        /// refers to.
        /// </summary>
        public void Dispose() { }

        private object Invoke(object instance, string methodName, object[] args)
        {
            // The method is chosen by name, staticness and argument count only, ignoring argument
            // types, where Unity builds a JNI signature from them.
            MethodInfo method = type.GetMethods().First(m => m.Name == methodName
                && m.IsStatic == (instance == null) && m.GetParameters().Length == args.Length);
            return method.Invoke(instance, Unwrap(args));
        }

        private static object[] Unwrap(object[] args)
        {
            return args.Select(a => a is AndroidJavaObject o ? o.target : a).ToArray();
        }

        private static T Wrap<T>(object value)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
                return value == null ? default(T) : (T)(object)new AndroidJavaObject(value.GetType(), value);
            return (T)value;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(AndroidJNI.ClassFor(className), null) { }
    }

    public static class AndroidJNI
    {
        public static IntPtr FindClass(string name)
        {
            return Handle(ClassFor(name));
        }

        public static IntPtr GetStaticFieldID(IntPtr clazz, string name, string sig)
        {
            // sig is ignored here; Unity's JNI call uses it to find the field.
            return Handle(((Type)Target(clazz)).GetField(name));
        }

        public static int GetStaticIntField(IntPtr clazz, IntPtr fieldID)
        {
            return (int)((FieldInfo)Target(fieldID)).GetValue(null);
        }

        internal static Type ClassFor(string className)
        {
            return typeof(AndroidJNI).Assembly.GetType(className.Replace('$', '+'), true);
        }

        private static IntPtr Handle(object value)
        {
            return GCHandle.ToIntPtr(GCHandle.Alloc(value));
        }

        private static object Target(IntPtr handle)
        {
            return GCHandle.FromIntPtr(handle).Target;
        }
    }
}
