// Stand-in for Unity 4's AudioSource: keeps what it was told to play; a source without a clip plays nothing,
// and one that does not loop stops after its clip's length.
using System;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		bool m_playing;
		float m_start;
		float m_pausedAt = -1;
		public AudioClip clip;
		public bool loop;
		public float volume = 1;

		public bool isPlaying { get { return m_playing && clip != null && (loop || Time.time - m_start < clip.m_length); } }
		/// <summary>Starts the clip, or resumes it after Pause.</summary>
		public void Play()
		{
			m_start = Time.time - Math.Max(m_pausedAt, 0);
			m_pausedAt = -1;
			m_playing = true;
		}
		public void Pause()
		{
			if (m_playing) m_pausedAt = Time.time - m_start;
			m_playing = false;
		}
		public void Stop()
		{
			m_playing = false;
			m_pausedAt = -1;
		}
	}
}
