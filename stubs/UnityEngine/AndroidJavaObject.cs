// Stand-in for Unity 4's AndroidJavaObject: a Java object, here an object of the stubs/Android class named like the Java class, called by reflection.
using System;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		const BindingFlags l_instance = BindingFlags.Public | BindingFlags.Instance;
		const BindingFlags l_static = BindingFlags.Public | BindingFlags.Static;
		const BindingFlags l_get = BindingFlags.GetField | BindingFlags.GetProperty;
		Type m_class;
		object m_object;

		/// <summary>Java class names match ignoring case, so that a class with a member of its own name (com.evvator.a.a) is written in C# as A.</summary>
		internal static Type FindClass(string className)
		{
			return typeof(AndroidJavaObject).Assembly.GetType(className, true, true);
		}

		public AndroidJavaObject(string className, params object[] args)
		{
			m_class = FindClass(className);
			m_object = Activator.CreateInstance(m_class, args);
		}

		internal AndroidJavaObject(Type javaClass, object javaObject)
		{
			m_class = javaClass;
			m_object = javaObject;
		}

		public void Call(string methodName, params object[] args) { Invoke(BindingFlags.InvokeMethod | l_instance, methodName, args); }
		public T Call<T>(string methodName, params object[] args) { return Wrap<T>(Invoke(BindingFlags.InvokeMethod | l_instance, methodName, args)); }
		public void CallStatic(string methodName, params object[] args) { Invoke(BindingFlags.InvokeMethod | l_static, methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { return Wrap<T>(Invoke(BindingFlags.InvokeMethod | l_static, methodName, args)); }
		public T Get<T>(string fieldName) { return Wrap<T>(Invoke(l_get | l_instance, fieldName, null)); }
		public T GetStatic<T>(string fieldName) { return Wrap<T>(Invoke(l_get | l_static, fieldName, null)); }

		/// <summary>Releases the reference to the Java object.</summary>
		public void Dispose() { m_object = null; }

		object Invoke(BindingFlags how, string name, object[] args)
		{
			return m_class.InvokeMember(name, how, null, m_object, args);
		}

		/// <summary>Strings and primitives come back as they are, other objects wrapped.</summary>
		static T Wrap<T>(object value)
		{
			if (value != null && typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(value.GetType(), value);
			return (T)value;
		}
	}
}
