// Stand-in for Unity 4's Graphics: nothing is drawn, so a blit leaves its target as it was.
namespace UnityEngine
{
	public static class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest, Material mat, int pass = -1) { }
	}
}
