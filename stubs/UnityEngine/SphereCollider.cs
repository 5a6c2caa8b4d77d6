// Stand-in for Unity 4's SphereCollider: a sphere at the object's position, scaled by the largest axis of its scale.
using System;

namespace UnityEngine
{
	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		internal override bool Cast(Ray ray, out float t)
		{
			Vector3 s = transform.lossyScale, oc = ray.origin - transform.position;
			float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			float b = Vector3.Dot(oc, ray.direction), disc = b * b - (oc.sqrMagnitude - r * r);
			t = disc < 0 ? -1 : -b - (float)Math.Sqrt(disc);
			return t >= 0;
		}
	}
}
