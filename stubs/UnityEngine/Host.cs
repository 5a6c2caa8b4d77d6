// The host's side of the engine stand-in: the frame loop, the scene builder, settings and per-frame input.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Host
	{
		internal static List<GameObject> s_objects = new List<GameObject>();
		internal static List<Object> s_destroyQueue = new List<Object>();
		internal static HashSet<MonoBehaviour> s_coroutineOwners = new HashSet<MonoBehaviour>();
		internal static string s_pendingLevel;
		static float l_fixedTime;

		/// <summary>Builds the named scene's objects when Application.LoadLevel asks for it.</summary>
		public static Action<string> SceneBuilder;
		/// <summary>Settings that the stand-ins read (see README).</summary>
		public static Dictionary<string, string> Settings = new Dictionary<string, string>();
		public static bool QuitRequested;
		public static List<string> OpenedUrls = new List<string>();
		/// <summary>Touches and keys of the next frame; cleared after it.</summary>
		public static List<Touch> Touches = new List<Touch>();
		public static HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();
		/// <summary>Folders that Resources.Load looks in, first match wins.</summary>
		public static List<string> ResourceFolders = new List<string>();

		static Host() { Reset(); }

		public static string Setting(string key, string def)
		{
			string v;
			return Settings.TryGetValue(key, out v) ? v : def;
		}

		/// <summary>Destroys every object and puts time, input and settings back to their start.</summary>
		public static void Reset()
		{
			foreach (GameObject go in s_objects.ToArray()) {
				if (go.transform.m_parent == null) go.DestroyNow();
			}
			s_objects.Clear();
			s_destroyQueue.Clear();
			s_coroutineOwners.Clear();
			s_pendingLevel = null;
			l_fixedTime = 0;
			SceneBuilder = null;
			Settings.Clear();
			QuitRequested = false;
			OpenedUrls.Clear();
			Touches.Clear();
			KeysDown.Clear();
			ResourceFolders.Clear();
			for (string d = AppDomain.CurrentDomain.BaseDirectory; d != null; d = Path.GetDirectoryName(d)) {
				if (Directory.Exists(Path.Combine(d, "Assets/Resources"))) {
					ResourceFolders.Add(Path.Combine(d, "Assets/Resources"));
					break;
				}
			}
			Time.Reset();
			Input.Reset();
			Screen.width = 480;
			Screen.height = 800;
			Application.Reset();
		}

		public static void Frames(int n)
		{
			for (int i = 0; i < n && !QuitRequested; i++) {
				Frame();
			}
		}

		/// <summary>One frame: time, FixedUpdate steps, Start/Update, coroutines, deferred destroys, then a pending LoadLevel.</summary>
		public static void Frame()
		{
			Time.Advance();
			Input.BeginFrame(Touches, KeysDown);
			List<MonoBehaviour> all = Behaviours();
			foreach (MonoBehaviour b in all) {
				if (b.Runs) b.StartOnce();
			}
			l_fixedTime += Math.Min(Time.deltaTime, Time.maximumDeltaTime);
			while (Time.fixedDeltaTime > 0 && l_fixedTime >= Time.fixedDeltaTime) {
				l_fixedTime -= Time.fixedDeltaTime;
				foreach (MonoBehaviour b in all) {
					if (b.Runs) b.Send("FixedUpdate");
				}
			}
			foreach (MonoBehaviour b in Behaviours()) {
				if (!b.Runs) continue;
				b.StartOnce();
				b.Send("Update");
			}
			foreach (MonoBehaviour b in new List<MonoBehaviour>(s_coroutineOwners)) {
				// an inactive object's routines stop, as Unity's
				if (b.m_destroyed || !b.gameObject.activeInHierarchy) {
					s_coroutineOwners.Remove(b);
					b.m_coroutines.Clear();
					continue;
				}
				foreach (Coroutine c in b.m_coroutines.ToArray()) {
					c.Step();
				}
				b.m_coroutines.RemoveAll(c => c.m_done);
			}
			// what an OnDestroy destroys goes too
			while (s_destroyQueue.Count > 0) {
				Object[] q = s_destroyQueue.ToArray();
				s_destroyQueue.Clear();
				foreach (Object o in q) {
					Object.DestroyImmediate(o);
				}
			}
			Touches.Clear();
			KeysDown.Clear();
			if (s_pendingLevel != null) {
				string level = s_pendingLevel;
				s_pendingLevel = null;
				foreach (GameObject go in s_objects.ToArray()) {
					if (go.transform.m_parent == null && !go.m_keep) go.DestroyNow();
				}
				Application.loadedLevelName = level;
				if (SceneBuilder != null) SceneBuilder(level);
			}
		}

		static List<MonoBehaviour> Behaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in s_objects.ToArray()) {
				foreach (Component c in go.m_components) {
					if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
				}
			}
			return list;
		}
	}
}
