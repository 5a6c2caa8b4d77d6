// Stand-in for Unity 4's MonoBehaviour: messages found by reflection (Awake, Start, Update, FixedUpdate, OnDestroy) and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool m_awake;
		internal bool m_started;
		internal List<Coroutine> m_coroutines = new List<Coroutine>();
		static Dictionary<string, MethodInfo> l_messages = new Dictionary<string, MethodInfo>();

		/// <summary>Calls the named message if this behaviour's class has one; returns its result.</summary>
		internal object Send(string message)
		{
			MethodInfo m;
			string key = GetType().FullName + ":" + message;
			if (!l_messages.TryGetValue(key, out m)) {
				for (Type t = GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType) {
					m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				}
				l_messages[key] = m;
			}
			return m == null ? null : m.Invoke(this, null);
		}

		internal void Awake()
		{
			if (m_awake) return;
			m_awake = true;
			Send("Awake");
		}

		internal bool Runs { get { return enabled && !m_destroyed && gameObject.activeInHierarchy; } }

		internal void StartOnce()
		{
			if (m_started) return;
			m_started = true;
			var e = Send("Start") as IEnumerator;
			if (e != null) StartCoroutine(e);
		}

		internal override void OnCloned(Dictionary<Object, Object> map)
		{
			base.OnCloned(map);
			m_awake = m_started = false;
			m_coroutines = new List<Coroutine>();
		}

		/// <summary>Runs the routine up to its first yield now; the frame loop resumes it once a frame after Update.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine(routine, this);
			m_coroutines.Add(c);
			Host.s_coroutineOwners.Add(this);
			c.Step();
			return c;
		}
		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return StartCoroutine((IEnumerator)m.Invoke(this, null));
		}
		public void StopCoroutine(string methodName)
		{
			m_coroutines.RemoveAll(c => c.m_name == methodName);
		}
		public void StopAllCoroutines() { m_coroutines.Clear(); }

		public static void print(object message) { Debug.Log(message); }
	}

	/// <summary>A running routine: what it waits for, and the step that resumes it.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
		internal string m_name;
		internal bool m_done;
		object m_wait;
		int m_frame = -1;

		internal Coroutine(IEnumerator routine, MonoBehaviour owner)
		{
			m_stack.Push(routine);
			string n = routine.GetType().Name;
			m_name = n.StartsWith("<") ? n.Substring(1, n.IndexOf('>') - 1) : n;
		}

		/// <summary>null, 0 and an AsyncOperation wait for the next frame; the others until their time or routine is over.</summary>
		bool Ready()
		{
			var s = m_wait as WaitForSeconds;
			if (s != null) return Time.time >= s.m_until;
			var c = m_wait as Coroutine;
			if (c != null) return c.m_done;
			return Time.frameCount > m_frame;
		}

		/// <summary>Resumes the routine unless it still waits; nested enumerators run inside it.</summary>
		internal void Step()
		{
			if (m_done || m_frame >= 0 && !Ready()) return;
			while (m_stack.Count > 0) {
				IEnumerator e = m_stack.Peek();
				if (!e.MoveNext()) {
					m_stack.Pop();
					continue;
				}
				m_wait = e.Current;
				m_frame = Time.frameCount;
				if (m_wait is IEnumerator) {
					m_stack.Push((IEnumerator)m_wait);
					continue;
				}
				var s = m_wait as WaitForSeconds;
				if (s != null) s.m_until = Time.time + s.m_seconds;
				return;
			}
			m_done = true;
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_seconds, m_until;
		public WaitForSeconds(float seconds) { m_seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get { return true; } }
		public float progress { get { return 1; } }
	}
}
