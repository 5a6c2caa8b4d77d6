// Stand-in for Unity 4's TextAlignment.
namespace UnityEngine
{
	public enum TextAlignment { Left, Center, Right }
}
