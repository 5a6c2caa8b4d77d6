// Stand-in for Unity 4's Mesh: vertex data and triangles per submesh; arrays are copied in and out, as Unity's.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class Mesh : Object
	{
		Vector3[] m_vertices = new Vector3[0], m_normals = new Vector3[0];
		Vector2[] m_uv = new Vector2[0];
		Color[] m_colors = new Color[0];
		List<int[]> m_triangles = new List<int[]> { new int[0] };

		static T[] Copy<T>(T[] a) { return a == null ? new T[0] : (T[])a.Clone(); }

		public Vector3[] vertices { get { return Copy(m_vertices); } set { m_vertices = Copy(value); } }
		public Vector3[] normals { get { return Copy(m_normals); } set { m_normals = Copy(value); } }
		public Vector2[] uv { get { return Copy(m_uv); } set { m_uv = Copy(value); } }
		public Color[] colors { get { return Copy(m_colors); } set { m_colors = Copy(value); } }
		public Color32[] colors32
		{
			get { return Array.ConvertAll(m_colors, c => (Color32)c); }
			set { m_colors = value == null ? new Color[0] : Array.ConvertAll(value, c => (Color)c); }
		}

		/// <summary>All submeshes' triangles in one list; setting makes a single submesh.</summary>
		public int[] triangles
		{
			get { return m_triangles.SelectMany(t => t).ToArray(); }
			// Any array is stored as given, where Unity rejects triangles that point past the
			// vertex array or whose count is not a multiple of three.
			set { m_triangles = new List<int[]> { Copy(value) }; }
		}
		public int subMeshCount
		{
			get { return m_triangles.Count; }
			set {
				while (m_triangles.Count > value) m_triangles.RemoveAt(m_triangles.Count - 1);
				while (m_triangles.Count < value) m_triangles.Add(new int[0]);
			}
		}
		public void SetTriangles(int[] triangles, int submesh) { m_triangles[submesh] = Copy(triangles); }
		public int[] GetTriangles(int submesh) { return Copy(m_triangles[submesh]); }

		public void Clear()
		{
			m_vertices = new Vector3[0]; m_normals = new Vector3[0];
			m_uv = new Vector2[0];
			m_colors = new Color[0];
			m_triangles = new List<int[]> { new int[0] };
		}
		/// <summary>
		/// Does nothing in this stub; Unity's reorders the mesh data for faster drawing.
		/// </summary>
		public void Optimize() { }

		internal override void OnCloned(Dictionary<Object, Object> map) { m_triangles = new List<int[]>(m_triangles); }
	}
}
