// Platform calls: the expansion-file downloader, language and portal through the Java stand-ins, and the native core's libraries.
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

public class PlatformTests
{
	static string NewDir()
	{
		string dir = Path.Combine(Path.GetTempPath(), "platform-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	[Fact]
	public void ExpansionCallsReachTheDownloader()
	{
		Host.Reset();
		string card = NewDir(), server = Path.Combine(NewDir(), "main.obb");
		File.WriteAllBytes(server, new byte[300]);
		Host.Settings["obb"] = card;
		Host.Settings["obbsrc"] = server;
		Host.Settings["obbfree"] = "1000";
		Assert.True(ExpansionDownloader.CheckSDCardMount());
		Assert.True(ExpansionDownloader.CheckSDCardCapacity(1000));
		Assert.False(ExpansionDownloader.CheckSDCardCapacity(1001));
		Assert.Equal(300, ExpansionDownloader.GetExpansionFileSize(0));
		Assert.False(ExpansionDownloader.ExpansionFilesDelivered());
		ExpansionDownloader.RequestDownload();
		Assert.NotNull(GameObject.Find("UnitySharedObject"));
		Host.Frame();
		for (int i = 0; ExpansionDownloader.IsServiceRunning(); i++) { Assert.True(i < 5000); Thread.Sleep(1); }
		Assert.True(ExpansionDownloader.ExpansionFilesDelivered());
		Assert.Equal(Path.Combine(card, "main.obb"), ExpansionDownloader.GetExpansionFilePath());
		Assert.True(ExpansionDownloader.DeleteExpansionFile());
		Assert.True(ExpansionDownloader.Reboot());
		Assert.True(Host.QuitRequested);
		// A failed call answers the default.
		Host.Settings.Remove("obbsrc");
		Assert.Equal(0, ExpansionDownloader.GetExpansionFileSize(0));
	}

	[Fact]
	public void LanguageComesFromTheLocaleAndPortalFromInstalledPackages()
	{
		Host.Reset();
		foreach (string c in new[] { "ko_KR:2", "zh_TW:3", "zh_CN:4", "fr_FR:1" }) {
			Host.Settings["locale"] = c.Split(':')[0];
			GetLangages.Init();
			Assert.Equal(int.Parse(c.Split(':')[1]), GetLangages.m_langagesNumber);
		}
		Host.Settings["packages"] = "com.example.one";
		GetLangages.OpenPortalSite();
		Host.Settings["packages"] = "com.example.one," + GetLangages.PACKAGE_NAME;
		Assert.True(GetLangages.IsCanOpenScheme());
		GetLangages.OpenPortalSite();
		Assert.Equal(new[] { GetLangages.PLAY_STORE_URL, GetLangages.SCHEMA_TABLE }, Host.OpenedUrls);
	}

	[Fact]
	public void DeviceInitHandsTheCoreItsPathsAndNoNeonModeSwitchesLibrary()
	{
		Host.Reset();
		string dir = NewDir();
		File.WriteAllText(dir + "/game.apk", "frame\n");
		Application.streamingAssetsPath = "jar:file://" + dir + "/game.apk!/assets";
		Application.persistentDataPath = dir;
		FieldInfo[] fields = typeof(NativeCall).GetFields();
		object[] saved = Array.ConvertAll(fields, f => f.GetValue(null));
		try {
			Assert.True(NativeCall.DeviceInit());
			Assert.Contains("DevInit path=" + dir + "/game.apk gal=" + dir + "/ mode=1 res=0 lib=libdq5core.so ok=1", File.ReadAllText(dir + "/core.log"));
			NativeCall.SetNoNeonMode();
			Assert.True(NativeCall.DeviceInit());
			Assert.Contains("lib=libdq5core_n.so", File.ReadAllText(dir + "/core.log"));
		} finally {
			for (int i = 0; i < fields.Length; i++) fields[i].SetValue(null, saved[i]);
		}
	}
}
