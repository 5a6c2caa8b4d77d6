// Platform calls: language and portal through the Java stand-ins, and the native core's libraries.
using System;
using System.IO;
using System.Reflection;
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
	public void LanguageComesFromTheLocaleAndPortalFromInstalledPackages()
	{
		Host.Reset();
		// Each entry is "locale:expected number". Bare "zh" must map like zh_CN.
		foreach (string c in new[] { "ko_KR:2", "zh_TW:3", "zh_CN:4", "zh:4", "fr_FR:1" }) {
			Host.Settings["locale"] = c.Split(':')[0];
			GetLangages.Init();
			Assert.Equal(int.Parse(c.Split(':')[1]), GetLangages.m_langagesNumber);
		}
		Host.Settings["packages"] = "com.example.one";
		GetLangages.OpenPortalSite();
		Host.Settings["packages"] = "com.example.one," + GetLangages.PACKAGE_NAME;
		Assert.True(GetLangages.IsCanOpenScheme());
		GetLangages.OpenPortalSite();
		// Without the package, the store URL opens. Once it is installed, the scheme opens.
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
		// Snapshot every public static field of NativeCall, so the restore below keeps
		// SetNoNeonMode's switch from leaking into other tests.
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
