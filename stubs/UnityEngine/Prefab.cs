// The engine stand-in's own form of a prefab (a model with its animations), a text file NAME.prefab.txt, and the built-in primitives.
//
// One entry a line; words are separated by blanks; '#' starts a comment line:
//   child MATERIALS PATH        an object at PATH ('/' between names, "." for the root) with a MeshFilter
//                               (an empty mesh named after it) and a MeshRenderer holding MATERIALS
//                               materials (named "NAME_0", "NAME_1", ...; shader "Diffuse")
//   clip FRAMES WRAPMODE NAME   an animation clip of FRAMES frames of 1/60 s with a WrapMode
//                               (Default, Once, Loop, PingPong, ClampForever); the first one is the
//                               Animation's default clip
//   layer N                     the layer of every object of the model
// Example (fbx/c0001.prefab.txt):
//   child 2 body
//   clip 30 Once Take 001
//   clip 60 Loop Take 002
using System;
using System.IO;

namespace UnityEngine
{
	internal static class Prefab
	{
		/// <summary>The prefab is an asset: its objects stay out of the scene; Instantiate puts copies there.</summary>
		internal static GameObject Load(string file, string name)
		{
			var root = new GameObject(name);
			int layer = 0;
			foreach (string line in File.ReadAllLines(file)) {
				string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				if (w.Length < 2 || w[0].StartsWith("#")) continue;
				if (w[0] == "layer") {
					layer = int.Parse(w[1]);
				} else if (w[0] == "child" && w.Length > 2) {
					Transform t = root.transform;
					string path = string.Join(" ", w, 2, w.Length - 2);
					foreach (string n in path == "." ? new string[0] : path.Split('/')) {
						Transform c = t.Find(n);
						if (c == null) (c = new GameObject(n).transform).SetParentRaw(t);
						t = c;
					}
					var mats = new Material[int.Parse(w[1])];
					for (int i = 0; i < mats.Length; i++) {
						mats[i] = new Material(Shader.Find("Diffuse")) { name = t.name + "_" + i };
					}
					t.gameObject.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = t.name };
					t.gameObject.AddComponent<MeshRenderer>().sharedMaterials = mats;
				} else if (w[0] == "clip" && w.Length > 3) {
					var clip = new AnimationClip { name = string.Join(" ", w, 3, w.Length - 3), m_length = int.Parse(w[1]) / 60f, wrapMode = (WrapMode)Enum.Parse(typeof(WrapMode), w[2]) };
					Animation a = root.animation ?? root.AddComponent<Animation>();
					if (a.clip == null) a.clip = clip;
					a.AddClip(clip, clip.name);
				}
			}
			foreach (Transform t in root.GetComponentsInChildren<Transform>(true)) {
				Host.s_objects.Remove(t.gameObject);
				t.gameObject.layer = layer;
			}
			return root;
		}

		/// <summary>Unity's built-in primitive: its mesh, a renderer with the default material, a collider.</summary>
		internal static GameObject Primitive(PrimitiveType type)
		{
			var go = new GameObject(type.ToString());
			var mesh = new Mesh { name = type.ToString() };
			mesh.vertices = new[] { new Vector3(-0.5f, -0.5f, 0), new Vector3(0.5f, 0.5f, 0), new Vector3(0.5f, -0.5f, 0), new Vector3(-0.5f, 0.5f, 0) };
			mesh.uv = new[] { new Vector2(0, 0), new Vector2(1, 1), new Vector2(1, 0), new Vector2(0, 1) };
			Vector3 back = new Vector3(0, 0, -1);
			mesh.normals = new[] { back, back, back, back };
			mesh.triangles = new[] { 0, 1, 2, 1, 0, 3 };
			go.AddComponent<MeshFilter>().sharedMesh = mesh;
			go.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Diffuse")) { name = "Default-Diffuse" };
			go.AddComponent<MeshCollider>().sharedMesh = mesh;
			return go;
		}
	}
}
