// Stand-in for Unity 4's Collider: a shape that rays can hit (Collider.Raycast); no physics runs.
namespace UnityEngine
{
	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		/// <summary>A disabled or inactive collider, or one that holds the ray's origin, is not hit.</summary>
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			float t;
			if (!enabled || !gameObject.activeInHierarchy || !Cast(ray, out t) || t > distance) return false;
			hitInfo.point = ray.GetPoint(t);
			return true;
		}
		/// <summary>The distance along the (unit) world ray to the shape's surface.</summary>
		internal abstract bool Cast(Ray ray, out float t);
	}
}
