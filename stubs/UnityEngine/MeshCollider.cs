// Stand-in for Unity 4's MeshCollider: the triangles of a mesh in the object's local space.
using System;

namespace UnityEngine
{
	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;

		/// <summary>The nearest triangle the ray crosses (both faces), tested in local space.</summary>
		internal override bool Cast(Ray ray, out float t)
		{
			Matrix4x4 m = transform.worldToLocalMatrix;
			Vector3 o = m.MultiplyPoint3x4(ray.origin), d = m.MultiplyVector(ray.direction);
			Vector3[] v = sharedMesh.vertices;
			int[] tri = sharedMesh.triangles;
			t = float.MaxValue;
			for (int i = 0; i + 2 < tri.Length; i += 3) {
				Vector3 a = v[tri[i]], e1 = v[tri[i + 1]] - a, e2 = v[tri[i + 2]] - a, p = Vector3.Cross(d, e2), s = o - a, q = Vector3.Cross(s, e1);
				float det = Vector3.Dot(e1, p);
				if (Math.Abs(det) < 1e-12f) continue;
				float u = Vector3.Dot(s, p) / det, w = Vector3.Dot(d, q) / det, h = Vector3.Dot(e2, q) / det;
				if (u >= 0 && w >= 0 && u + w <= 1 && h >= 0 && h < t) t = h;
			}
			return t < float.MaxValue;
		}
	}
}
