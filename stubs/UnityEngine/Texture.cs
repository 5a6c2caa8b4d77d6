// Stand-in for Unity 4's Texture: the size of an image; nothing is drawn.
namespace UnityEngine
{
	public class Texture : Object
	{
		internal int m_width, m_height;
		public int width { get { return m_width; } }
		public int height { get { return m_height; } }
	}
}
