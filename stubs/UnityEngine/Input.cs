// Stand-in for Unity 4's Input: the touches and keys that the host hands in for each frame; a finger's
// deltaPosition is its movement since the last frame that had it.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static Touch[] l_touches = new Touch[0];
		static HashSet<KeyCode> l_keys = new HashSet<KeyCode>();
		static Dictionary<int, Vector2> l_last = new Dictionary<int, Vector2>();

		public static Touch[] touches { get { return (Touch[])l_touches.Clone(); } }
		public static int touchCount { get { return l_touches.Length; } }
		public static Touch GetTouch(int index) { return l_touches[index]; }
		public static bool GetKeyDown(KeyCode key) { return l_keys.Contains(key); }

		internal static void Reset()
		{
			l_last.Clear();
			BeginFrame(new List<Touch>(), new HashSet<KeyCode>());
		}
		internal static void BeginFrame(List<Touch> touches, HashSet<KeyCode> keys)
		{
			l_touches = touches.ToArray();
			for (int i = 0; i < l_touches.Length; i++) {
				Vector2 last;
				// A Began touch or an unseen finger keeps the host's deltaPosition; deltaTime is
				// never computed here, unlike Unity.
				if (l_touches[i].phase != TouchPhase.Began && l_last.TryGetValue(l_touches[i].fingerId, out last)) {
					l_touches[i].deltaPosition = l_touches[i].position - last;
				}
				l_last[l_touches[i].fingerId] = l_touches[i].position;
			}
			l_keys = new HashSet<KeyCode>(keys);
		}
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	/// <summary>
	/// Only two of Unity's many keys exist here.
	/// </summary>
	public enum KeyCode { None = 0, Escape = 27 }
}
