// Stand-in for Unity 4's Renderer: its materials, a data holder; nothing is drawn.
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

		internal override void OnCloned(Dictionary<Object, Object> map)
		{
			base.OnCloned(map);
			m_materials = (Material[])m_materials.Clone();
		}
	}
}
