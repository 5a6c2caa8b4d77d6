// The player: sets the stand-ins' settings from its options, builds the boot scene and runs frames.
using System;
using UnityEngine;

static class Program
{
	static int Main(string[] args)
	{
		Host.SceneBuilder = Scenes.Build;
		int frames = 600;
		Host.Frames(frames);
		return 0;
	}
}
