// Stand-in for Unity 4's AnimationState: a clip's playback in an Animation; its time follows Time.time, worked out when asked.
namespace UnityEngine
{
	public sealed class AnimationState
	{
		bool m_enabled;
		float m_time, m_stamp, m_speed = 1;
		public AnimationClip clip { get; private set; }
		public string name { get; private set; }
		public WrapMode wrapMode;

		internal AnimationState(AnimationClip clip, string name, WrapMode animationWrapMode)
		{
			this.clip = clip;
			this.name = name;
			wrapMode = clip.wrapMode != WrapMode.Default ? clip.wrapMode : animationWrapMode;
		}
		internal AnimationState Copy() { return (AnimationState)MemberwiseClone(); }

		/// <summary>In seconds: the time when last set, plus the scaled time since then times speed while playing.</summary>
		public float time
		{
			get { return m_enabled ? m_time + (Time.time - m_stamp) * m_speed : m_time; }
			set { m_time = value; m_stamp = Time.time; }
		}
		public float speed { get { return m_speed; } set { time = time; m_speed = value; } }
		public bool enabled { get { return m_enabled; } set { time = time; m_enabled = value; } }

		/// <summary>Plays from the start, as from the given moment of Time.time.</summary>
		internal void Start(float at)
		{
			m_enabled = true;
			m_time = 0;
			m_stamp = at;
		}
		/// <summary>Stops a Once (or Default) state that has reached its clip's end, time back to 0 as Unity's; tells the moment it ended.</summary>
		internal bool Finish(out float at)
		{
			at = 0;
			if (!m_enabled || wrapMode != WrapMode.Once && wrapMode != WrapMode.Default || time < clip.length - 1e-4f) return false;
			at = m_speed > 0 ? m_stamp + (clip.length - m_time) / m_speed : m_stamp;
			m_enabled = false;
			m_time = 0;
			return true;
		}
	}
}
