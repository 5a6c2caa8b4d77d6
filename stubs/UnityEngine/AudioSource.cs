// Stand-in for Unity 4's AudioSource: keeps what it was told to play; a source without a clip plays nothing.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		bool m_playing;
		public AudioClip clip;
		public bool loop;
		public float volume = 1;

		public bool isPlaying { get { return m_playing && clip != null; } }
		/// <summary>Starts the clip, or resumes it after Pause.</summary>
		public void Play() { m_playing = true; }
		public void Pause() { m_playing = false; }
		public void Stop() { m_playing = false; }
	}
}
