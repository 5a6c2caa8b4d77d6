// The engine stand-in's own form of a prefab (a model with its animations): a text file NAME.prefab.txt.
namespace UnityEngine
{
	internal static class Prefab
	{
		internal static GameObject Load(string file, string name) { return new GameObject(name); }
	}
}
