// Stand-in for Unity 4's Collider.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
	}
}
