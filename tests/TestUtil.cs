using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the main scene on a core script, as Boot's LoadLevel would, and reads what the core logged.</summary>
public static class TestUtil
{
	public static string Dir;

	/// <summary>Resets the engine and the flag, points the core at the script, builds dq5sp and runs its first frame.</summary>
	public static void StartMain(string script)
	{
		Host.Reset();
		Global.Flag = 0;
		Dir = Path.Combine(Path.GetTempPath(), "game-test-" + System.Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Dir);
		string file = Path.Combine(Dir, "core.txt");
		File.WriteAllText(file, script);
		Application.streamingAssetsPath = "jar:file://" + file + "!/assets";
		Application.persistentDataPath = Dir;
		Application.dataPath = Dir + "/main.obb";
		Host.SceneBuilder = Scenes.Build;
		Scenes.BuildMain();
		Host.Frame();
	}

	public static string CoreLog()
	{
		return File.ReadAllText(Path.Combine(Dir, "core.log"));
	}
}
