// Stand-in for Unity 4's RenderTexture: a size only; nothing is rendered into it.
namespace UnityEngine
{
	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth)
		{
			m_width = width;
			m_height = height;
		}
	}
}
