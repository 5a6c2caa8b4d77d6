// Stand-in for Unity 4's Collider: a shape that rays can hit (Collider.Raycast); no physics runs.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		/// <summary>A disabled or inactive collider, or one that holds the ray's origin, is not hit.</summary>
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			float t;
			Vector3 normal;
			if (!enabled || !gameObject.activeInHierarchy || !Cast(ray, out t, out normal) || t > distance) return false;
			hitInfo.point = ray.GetPoint(t);
			hitInfo.distance = t;
			hitInfo.normal = normal;
			hitInfo.collider = this;
			return true;
		}
		/// <summary>The distance along the (unit) world ray to the shape's surface, and the world normal there.</summary>
		internal virtual bool Cast(Ray ray, out float t, out Vector3 normal)
		{
			t = 0;
			normal = Vector3.zero;
			return false;
		}
		/// <summary>A local normal turned into world space (by the transposed inverse).</summary>
		internal Vector3 WorldNormal(Vector3 n)
		{
			Matrix4x4 m = transform.worldToLocalMatrix;
			return new Vector3(m[0, 0] * n.x + m[1, 0] * n.y + m[2, 0] * n.z, m[0, 1] * n.x + m[1, 1] * n.y + m[2, 1] * n.z, m[0, 2] * n.x + m[1, 2] * n.y + m[2, 2] * n.z).normalized;
		}

		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}
}
