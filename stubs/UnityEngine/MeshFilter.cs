// Stand-in for Unity 4's MeshFilter: the mesh a renderer would draw.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class MeshFilter : Component
	{
		Mesh m_mesh;
		bool m_instanced;

		public Mesh sharedMesh { get { return m_mesh; } set { m_mesh = value; m_instanced = false; } }
		/// <summary>This filter's own mesh: a new one if it has none, else a copy of the shared mesh made on first access, as Unity's.</summary>
		public Mesh mesh
		{
			get {
				if (m_mesh == null) m_mesh = new Mesh();
				else if (!m_instanced) m_mesh = CopyOf(m_mesh);
				m_instanced = true;
				return m_mesh;
			}
			set { m_mesh = value; m_instanced = true; }
		}
		static Mesh CopyOf(Mesh shared)
		{
			var m = (Mesh)Instantiate(shared);
			m.name = shared.name + " Instance";
			return m;
		}

		internal override void OnCloned(Dictionary<Object, Object> map)
		{
			base.OnCloned(map);
			m_instanced = false;
		}
	}
}
