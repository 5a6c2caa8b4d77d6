// Stand-in for Unity 4's Shader: one object per name, found by any name, drawing nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		static Dictionary<string, Shader> l_shaders = new Dictionary<string, Shader>();

		/// <summary>The stand-in has no shader source, so every shader sits in the Geometry queue.</summary>
		public int renderQueue { get { return 2000; } }

		public static Shader Find(string name)
		{
			Shader s;
			if (!l_shaders.TryGetValue(name, out s) || s == null) l_shaders[name] = s = new Shader { name = name };
			return s;
		}
	}
}
