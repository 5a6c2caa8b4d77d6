// The player: sets the stand-ins' settings from its options, builds the boot scene and runs frames until Application.Quit or the frame limit.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

static class Program
{
	/// <summary>
	/// Options (see README): -data PATH, -screen WxH, -script FILE (the core script), -input FILE,
	/// -persist DIR, -frames N, -res DIR (a resource folder searched first), -scene NAME (the scene
	/// built first: boot, or scan); any other -KEY VALUE sets the stand-ins' setting KEY (locale,
	/// gpu, dialog, obb, obbsrc, obbfree, packages).
	/// Input file, one line each ('#' comments): "FRAME key NAME" (a KeyCode) or
	/// "FRAME touch X Y [PHASE]" (screen pixels, a TouchPhase, Began if none); frames count from 1.
	/// </summary>
	static int Main(string[] args)
	{
		Host.SceneBuilder = Scenes.Build;
		int frames = 600;
		string scene = "boot";
		string[][] input = new string[0][];
		for (int i = 0; i + 1 < args.Length; i += 2) {
			string v = args[i + 1];
			switch (args[i]) {
			case "-data": Application.dataPath = v; break;
			case "-screen": Screen.width = int.Parse(v.Split('x')[0]); Screen.height = int.Parse(v.Split('x')[1]); break;
			case "-script": Application.streamingAssetsPath = "jar:file://" + Path.GetFullPath(v) + "!/assets"; break;
			case "-input": input = File.ReadAllLines(v).Where(l => l.Trim() != "" && !l.StartsWith("#")).Select(l => l.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)).ToArray(); break;
			case "-persist": Application.persistentDataPath = Path.GetFullPath(v); break;
			case "-frames": frames = int.Parse(v); break;
			case "-res": Host.ResourceFolders.Insert(0, Path.GetFullPath(v)); break;
			case "-scene": scene = v; break;
			default: Host.Settings[args[i].TrimStart('-')] = v; break;
			}
		}
		Scenes.Build(scene);
		int f = 1;
		for (; f <= frames && !Host.QuitRequested; f++) {
			foreach (string[] l in input.Where(l => int.Parse(l[0]) == f)) {
				if (l[1] == "key") Host.KeysDown.Add((KeyCode)Enum.Parse(typeof(KeyCode), l[2]));
				else Host.Touches.Add(new Touch { position = new Vector2(float.Parse(l[2]), float.Parse(l[3])), phase = l.Length > 4 ? (TouchPhase)Enum.Parse(typeof(TouchPhase), l[4]) : TouchPhase.Began });
			}
			Host.Frame();
		}
		Console.WriteLine((Host.QuitRequested ? "quit" : "frame limit") + " after " + (f - 1) + " frames");
		return 0;
	}
}
