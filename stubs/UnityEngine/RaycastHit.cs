// Stand-in for Unity 4's RaycastHit.
namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point;
	}
}
