// Stand-in for Unity 4's Animation: plays its clips' states one at a time (a cross-fade switches at once), nothing moves.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animation : Behaviour
	{
		List<AnimationState> m_states = new List<AnimationState>();
		List<AnimationState> m_queue = new List<AnimationState>();
		WrapMode m_wrapMode;
		/// <summary>The default clip, played by Play().</summary>
		public AnimationClip clip;

		/// <summary>Setting it sets every state's wrap mode.</summary>
		public WrapMode wrapMode
		{
			get { return m_wrapMode; }
			set {
				m_wrapMode = value;
				foreach (AnimationState s in m_states) s.wrapMode = value;
			}
		}
		public AnimationState this[string name] { get { return m_states.Find(s => s.name == name); } }
		public void AddClip(AnimationClip clip, string newName) { m_states.Add(new AnimationState(clip, newName, m_wrapMode)); }

		public bool isPlaying { get { Refresh(); return m_states.Exists(s => s.enabled); } }
		public bool IsPlaying(string name)
		{
			Refresh();
			AnimationState s = this[name];
			return s != null && s.enabled;
		}

		public bool Play() { return clip != null && Play(clip.name); }
		/// <summary>Stops the others; the state starts over unless it is already playing.</summary>
		public bool Play(string animation)
		{
			Refresh();
			AnimationState s = this[animation];
			if (s == null) return false;
			m_queue.Clear();
			foreach (AnimationState o in m_states) {
				if (o != s) o.enabled = false;
			}
			if (!s.enabled) s.Start(Time.time);
			return true;
		}
		public void CrossFade(string animation, float fadeLength = 0.3f) { Play(animation); }
		/// <summary>Starts the state when everything playing now has ended.</summary>
		public AnimationState PlayQueued(string animation)
		{
			AnimationState s = this[animation];
			if (!isPlaying) Play(animation);
			else if (s != null) m_queue.Add(s);
			return s;
		}

		/// <summary>Ends the states that reached their end; a queued state then starts at the moment they ended.</summary>
		void Refresh()
		{
			float at, end = -1;
			foreach (AnimationState s in m_states) {
				if (s.Finish(out at)) end = Math.Max(end, at);
			}
			if (end < 0 || m_queue.Count == 0 || m_states.Exists(s => s.enabled)) return;
			m_queue[0].Start(end);
			m_queue.RemoveAt(0);
			Refresh();
		}

		internal override void OnCloned(Dictionary<Object, Object> map)
		{
			base.OnCloned(map);
			List<AnimationState> states = m_states.ConvertAll(s => s.Copy());
			m_queue = m_queue.ConvertAll(s => states[m_states.IndexOf(s)]);
			m_states = states;
		}
	}
}
