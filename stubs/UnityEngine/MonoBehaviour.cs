// Stand-in for Unity 4's MonoBehaviour: messages found by reflection (Awake, Start, Update, FixedUpdate, OnDestroy) and coroutines;
// an exception that one throws is logged and the frame goes on, as under Unity.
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

		/// <summary>Calls the named message if this behaviour's class has one; returns its result (null if it throws).</summary>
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
			try {
				return m == null ? null : m.Invoke(this, null);
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
				return null;
			}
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
			var c = new Coroutine(routine);
			m_coroutines.Add(c);
			Host.s_coroutineOwners.Add(this);
			c.Step();
			return c;
		}
	}

	/// <summary>A running routine; whatever it yields, it resumes in the next frame.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		IEnumerator m_routine;
		internal bool m_done;
		int m_frame = -1;

		internal Coroutine(IEnumerator routine)
		{
			m_routine = routine;
		}

		/// <summary>Runs the routine to its next yield, once a frame; an exception ends it.</summary>
		internal void Step()
		{
			if (m_done || m_frame == Time.frameCount) return;
			m_frame = Time.frameCount;
			try {
				m_done = !m_routine.MoveNext();
			} catch (Exception e) {
				m_done = true;
				Debug.LogException(e);
			}
		}
	}

	public class YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
	}
}
