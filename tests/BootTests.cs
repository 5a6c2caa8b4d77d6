// The start: Boot in the boot scene (logos, quit dialog, core, main scene) and the expansion-file download flow.
using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

public class BootTests
{
	// Builds the boot scene as the player does, with the given data path file name.
	static string StartBoot(string data)
	{
		Host.Reset();
		string dir = Path.Combine(Path.GetTempPath(), "boot-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir + "/card");
		File.WriteAllBytes(dir + "/server.obb", new byte[200000]);
		Host.Settings["obb"] = dir + "/card";
		Host.Settings["obbsrc"] = dir + "/server.obb";
		Application.dataPath = dir + "/" + data;
		Application.persistentDataPath = dir;
		Host.SceneBuilder = Scenes.Build;
		Scenes.BuildBoot();
		return dir;
	}

	// Runs frames with standard output caught; returns it.
	static string Frames(int n)
	{
		TextWriter was = Console.Out;
		var sw = new StringWriter();
		Console.SetOut(sw);
		try { Host.Frames(n); } finally { Console.SetOut(was); }
		return sw.ToString();
	}

	static string Text() { return ((TextMesh)UnityEngine.Object.FindObjectOfType(typeof(TextMesh))).text; }

	[Fact]
	public void StartUpShowsLogosAsksOnEscapeThenPlaysTheMainScene()
	{
		string dir = StartBoot("main.obb");
		File.WriteAllText(dir + "/core.txt", "frame\nframe\n");
		Application.streamingAssetsPath = "jar:file://" + dir + "/core.txt!/assets";
		Host.Settings["gpu"] = "PowerVR SGX 540";
		Host.Settings["dialog"] = "2";
		NativeCall.s_deviceInfo = 0;
		Host.Frames(32);
		Material logo = GameObject.Find("Quad").renderer.sharedMaterial;
		Assert.Equal(0.5f, logo.color.a, 1);
		// A tap during the fade-in skips the hold: 30 frames later the logo is half faded out.
		Host.Touches.Add(new Touch());
		Host.Frames(60);
		Assert.Equal(0.5f, logo.color.a, 1);
		// The second logo holds; Escape opens the dialog, which stops time until "no".
		Host.Frames(100);
		Assert.Equal(1f, logo.color.a);
		Host.KeysDown.Add(KeyCode.Escape);
		string log = Frames(2);
		Assert.Contains("Dialog: Quit / Quit the game? [Yes] [No]", log);
		Assert.Equal(0f, Time.timeScale);
		log += Frames(400);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("dq5sp", Application.loadedLevelName);
		Assert.Null(GameObject.Find("Quad"));
		Assert.Contains("loadFilelistFromAssets", log);
		Assert.Equal(1, NativeCall.s_deviceInfo);
		Host.Frames(2);
		Assert.Contains("GameUpdate", File.ReadAllText(dir + "/core.log"));
	}

	[Fact]
	public void DownloadFlowFetchesTheExpansionFileAndRestarts()
	{
		string dir = StartBoot("game.apk");
		Host.Frame();
		Assert.StartsWith("Downloading additional data. ", Text());
		for (int i = 0; !Host.QuitRequested; i++) {
			Assert.True(i < 5000);
			Host.Frame();
			Thread.Sleep(1);
		}
		Assert.Equal("Download complete. Restarting.", Text());
		Assert.Equal(1f, GameObject.Find("bar0").transform.localScale.x);
		Assert.Equal(200000, new FileInfo(dir + "/card/main.obb").Length);
		// The request's operation is done a frame later.
		ExpansionOperation op = ExpansionDownloader.RequestDownload();
		Host.Frame();
		Assert.True(op._isFinished && !op._hasError && op._percent == ExpansionDownloader.MAX_PROGRESS);
		// No size from the server (the failed call's 0): no progress.
		dir = StartBoot("game.apk");
		Host.Settings["obbsrc"] = dir + "/none.obb";
		Host.Frame();
		Assert.Equal("Downloading additional data. 0%", Text());
	}

	// The message comes from the locale's line; a missing card or too little room ends the flow there.
	[Fact]
	public void DownloadStopsWithoutCardOrRoomAndRestartsAtOnceWhenDelivered()
	{
		string dir = StartBoot("game.apk");
		Host.Settings["locale"] = "ko_KR";
		Host.Settings["obb"] = dir + "/nocard";
		Host.Frames(30);
		Assert.Equal("SD 카드를 찾을 수 없습니다.", Text());
		Assert.False(Host.QuitRequested);
		dir = StartBoot("game.apk");
		Host.Settings["obbfree"] = "199999";
		Host.Frames(30);
		Assert.Equal("Not enough free space on the SD card.", Text());
		Assert.False(Host.QuitRequested || File.Exists(dir + "/card/main.obb"));
		dir = StartBoot("game.apk");
		File.Copy(dir + "/server.obb", dir + "/card/main.obb");
		Host.Frames(2);
		Assert.True(Host.QuitRequested);
		Assert.Equal("Download complete. Restarting.", Text());
		Assert.Null(GameObject.Find("UnitySharedObject"));
	}

	// The quit texts are the locale's four fields.
	[Fact]
	public void EscapeAndYesDuringTheLogosQuits()
	{
		StartBoot("main.obb");
		Host.Settings["locale"] = "zh_TW";
		Host.Settings["dialog"] = "1";
		Host.Frame();
		Host.KeysDown.Add(KeyCode.Escape);
		Assert.Contains("Dialog: 結束 / 要結束遊戲嗎？ [是] [否]", Frames(4));
		Assert.True(Host.QuitRequested);
	}
}
