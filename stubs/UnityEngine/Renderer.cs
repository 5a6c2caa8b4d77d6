// Stand-in for Unity 4's Renderer: its materials and bounds, a data holder; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public bool castShadows = true, receiveShadows = true;
		Material[] m_materials = new Material[0];

		public Material sharedMaterial { get { return m_materials.Length > 0 ? m_materials[0] : null; } set { SetFirst(value); } }
		public Material[] sharedMaterials { get { return (Material[])m_materials.Clone(); } set { m_materials = (Material[])value.Clone(); } }
		/// <summary>The first material as this renderer's own instance: a shared one is copied on first access, as Unity's.</summary>
		public Material material { get { return m_materials.Length > 0 ? Instance(0) : null; } set { SetFirst(value); } }
		public Material[] materials
		{
			get {
				for (int i = 0; i < m_materials.Length; i++) Instance(i);
				return (Material[])m_materials.Clone();
			}
			set { m_materials = (Material[])value.Clone(); }
		}
		void SetFirst(Material m)
		{
			if (m_materials.Length == 0) m_materials = new Material[1];
			m_materials[0] = m;
		}
		Material Instance(int i)
		{
			Material m = m_materials[i];
			if (m != null && m.m_owner != this) {
				m_materials[i] = m = new Material(m) { name = m.name + " (Instance)", m_owner = this };
			}
			return m;
		}

		/// <summary>The world box around the mesh of this object's MeshFilter.</summary>
		public Bounds bounds
		{
			get {
				MeshFilter f = GetComponent<MeshFilter>();
				return WorldBounds(transform, f != null && f.sharedMesh != null ? f.sharedMesh.bounds : new Bounds());
			}
		}
		/// <summary>The world axis-aligned box around a box in the transform's local space.</summary>
		internal static Bounds WorldBounds(Transform t, Bounds b)
		{
			Matrix4x4 m = t.localToWorldMatrix;
			Vector3 e = b.extents;
			Func<int, float> ext = r => Math.Abs(m[r, 0]) * e.x + Math.Abs(m[r, 1]) * e.y + Math.Abs(m[r, 2]) * e.z;
			return new Bounds(m.MultiplyPoint3x4(b.center), new Vector3(ext(0), ext(1), ext(2)) * 2);
		}

		internal override void OnCloned(Dictionary<Object, Object> map)
		{
			base.OnCloned(map);
			m_materials = (Material[])m_materials.Clone();
		}
	}
}
