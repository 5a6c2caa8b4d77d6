// Stand-in for Unity 4's Application: paths and frame rate set by the host, LoadLevel, OpenURL and Quit recorded for the host.
namespace UnityEngine
{
	public static class Application
	{
		public static string dataPath { get; set; }
		public static string streamingAssetsPath { get; set; }
		public static string persistentDataPath { get; set; }
		public static int targetFrameRate { get; set; }
		public static string loadedLevelName { get; internal set; }

		internal static void Reset()
		{
			dataPath = "/data/app/game.apk";
			streamingAssetsPath = "jar:file:///data/app/game.apk!/assets";
			persistentDataPath = System.IO.Path.GetTempPath().TrimEnd('/');
			targetFrameRate = -1;
			loadedLevelName = "";
		}

		/// <summary>The host builds the level at the end of the frame.</summary>
		public static void LoadLevel(string name) { Host.s_pendingLevel = name; }
		public static void OpenURL(string url) { Host.OpenedUrls.Add(url); }
		public static void Quit() { Host.QuitRequested = true; }
	}
}
