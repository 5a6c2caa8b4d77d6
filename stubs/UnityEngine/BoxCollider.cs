// Stand-in for Unity 4's BoxCollider: a box in the object's local space.
using System;

namespace UnityEngine
{
	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		/// <summary>Slab test in local space; the local ray keeps the world ray's distances.</summary>
		internal override bool Cast(Ray ray, out float t)
		{
			Matrix4x4 m = transform.worldToLocalMatrix;
			Vector3 lo = m.MultiplyPoint3x4(ray.origin) - center, ld = m.MultiplyVector(ray.direction);
			float[] o = { lo.x, lo.y, lo.z }, d = { ld.x, ld.y, ld.z }, h = { size.x / 2, size.y / 2, size.z / 2 };
			float near = float.MinValue, far = float.MaxValue;
			for (int i = 0; i < 3; i++) {
				if (d[i] == 0) {
					if (Math.Abs(o[i]) > h[i]) far = -1;
					continue;
				}
				float a = (-h[i] - o[i]) / d[i], b = (h[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
			}
			t = near;
			return near <= far && near >= 0;
		}
	}
}
