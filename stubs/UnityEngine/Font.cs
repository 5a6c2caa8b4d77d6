// Stand-in for Unity 4's Font: an asset with the material its text would be drawn with.
namespace UnityEngine
{
	public sealed class Font : Object
	{
		public Material material;
	}
}
