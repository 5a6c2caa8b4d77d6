// Stand-in for Unity 4's Material: a shader and named properties (colours, textures with offset and scale).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		Dictionary<string, object> m_props = new Dictionary<string, object>();
		int m_renderQueue = -1;
		/// <summary>The renderer whose instance this is (see Renderer.material).</summary>
		internal Renderer m_owner;
		public Shader shader;

		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			m_renderQueue = source.m_renderQueue;
			m_props = new Dictionary<string, object>(source.m_props);
		}

		/// <summary>The shader's queue unless one was set.</summary>
		public int renderQueue { get { return m_renderQueue >= 0 ? m_renderQueue : shader.renderQueue; } set { m_renderQueue = value; } }

		T Get<T>(string key, T def)
		{
			object v;
			return m_props.TryGetValue(key, out v) ? (T)v : def;
		}
		public Vector2 GetTextureOffset(string name) { return Get(name + ".offset", Vector2.zero); }
		public void SetTextureOffset(string name, Vector2 offset) { m_props[name + ".offset"] = offset; }
		public void SetTextureScale(string name, Vector2 scale) { m_props[name + ".scale"] = scale; }

		/// <summary>An unset colour reads as the usual shader default, white.</summary>
		public Color color { get { return Get("_Color", Color.white); } set { m_props["_Color"] = value; } }
		public Texture mainTexture { get { return Get<Texture>("_MainTex", null); } set { m_props["_MainTex"] = value; } }

		internal override void OnCloned(Dictionary<Object, Object> map)
		{
			m_props = new Dictionary<string, object>(m_props);
			m_owner = null;
		}
	}
}
