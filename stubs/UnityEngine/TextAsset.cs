// Stand-in for Unity 4's TextAsset: a text or binary file from Resources.
namespace UnityEngine
{
	public class TextAsset : Object
	{
		internal byte[] m_bytes;
		public byte[] bytes { get { return m_bytes; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(m_bytes); } }
	}
}
