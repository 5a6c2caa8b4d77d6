// Stand-in for Unity 4's SphereCollider: a sphere scaled by the largest axis of the object's scale.
using System;

namespace UnityEngine
{
	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;

		float WorldRadius
		{
			get {
				Vector3 s = transform.lossyScale;
				return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			}
		}

		internal override bool Cast(Ray ray, out float t, out Vector3 normal)
		{
			Vector3 c = transform.TransformPoint(center), oc = ray.origin - c;
			float r = WorldRadius, b = Vector3.Dot(oc, ray.direction), disc = b * b - (oc.sqrMagnitude - r * r);
			t = disc < 0 ? -1 : -b - (float)Math.Sqrt(disc);
			normal = (ray.GetPoint(t) - c).normalized;
			return t >= 0;
		}

		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.one * (2 * WorldRadius)); } }
	}
}
