// Stand-in for Unity 4's Resources: loads assets by path from the host's resource folders (Assets/Resources).
using System;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		/// <summary>A path with no file loads as null. Texts are NAME.txt or NAME.bytes, images NAME.png, prefabs NAME.prefab.txt, sounds NAME.wav.</summary>
		public static Object Load(string path)
		{
			foreach (string dir in Host.ResourceFolders) {
				string f = Path.Combine(dir, path);
				if (File.Exists(f + ".prefab.txt")) return Prefab.Load(f + ".prefab.txt", Path.GetFileName(path));
				if (File.Exists(f + ".png")) return Texture2D.LoadFile(f + ".png", Path.GetFileName(path));
				if (File.Exists(f + ".wav")) return AudioClip.LoadFile(f + ".wav", Path.GetFileName(path));
				foreach (string ext in new[] { ".txt", ".bytes" }) {
					if (File.Exists(f + ext)) return new TextAsset { m_bytes = File.ReadAllBytes(f + ext), name = Path.GetFileName(path) };
				}
			}
			return null;
		}

		public static Object Load(string path, Type type)
		{
			Object o = Load(path);
			return type.IsInstanceOfType(o) ? o : null;
		}

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static void UnloadAsset(Object asset) { }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}
}
