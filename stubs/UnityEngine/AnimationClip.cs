// Stand-in for Unity 4's AnimationClip: a name, a length and a wrap mode; it moves nothing.
namespace UnityEngine
{
	public class AnimationClip : Object
	{
		internal float m_length;
		/// <summary>In seconds.</summary>
		public float length { get { return m_length; } }
		public WrapMode wrapMode;
	}

	/// <summary>Once (also Clamp) and Default stop at the clip's end; the others play on.</summary>
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
}
