// Main loop, flags, camera, fades, back colour, screen effect, sound and scene change, through NativeManager and a core script.
using UnityEngine;
using Xunit;

public class MainLoopTests
{
	static Color Col(string name) { return GameObject.Find(name).renderer.material.color; }

	[Fact]
	public void CoreFrameCarriesFlagAndCameraPosition()
	{
		TestUtil.StartMain("frame\nflag 4\ni 12 128 11 1\nf 1.5 2 3\nframe\nframe\nflag 0\n");
		Assert.Equal(4, Global.Flag);
		Global.Flag |= (int)GLOBAL_FLAG.PAUSE;
		Host.Frames(1);
		Assert.Equal(4 | (int)GLOBAL_FLAG.PAUSE, Global.Flag);
		Host.Frames(1);
		Assert.Equal(0, Global.Flag);
		string log = TestUtil.CoreLog();
		Assert.StartsWith("DevInit path=" + TestUtil.Dir + "/core.txt gal=" + TestUtil.Dir + "/ ", log);
		Assert.Contains("\nGameInit\n", log);
		string[] input = System.Array.FindAll(log.Split('\n'), l => l.StartsWith("input:"));
		Assert.Equal(new[] { "input:", "input: 0 6144 8192 -12288", "input:" }, input);
	}

	// Camera presets on map loads (1 the small battle view band, 0 the whole screen), then the
	// target camera and the free camera.
	[Fact]
	public void CameraPresetsAndCommandsMoveTheCamera()
	{
		TestUtil.StartMain("frame\nframe\ns 0 c/ca/in/ca2b1\ni 0 256\nframe\ni 11 3 12 7\nf 0 10 -20 0 0 0 0.5 300 30\n"
			+ "frame\ni 12 128 11 5\nf 1 2 3 10 20 0\nframe\ni 0 0\n");
		Screen.width = 450;
		Screen.height = 800;
		Camera cam = MainLoop.m_camera;
		Host.Frames(1);
		Assert.Equal(new Rect(0, 0.578125f, 1, 0.421875f), cam.rect);
		Host.Frames(1);
		Assert.Equal(0.5f, cam.nearClipPlane);
		Assert.Equal(300f, cam.farClipPlane);
		Assert.Equal(40f, cam.fieldOfView, 3);
		Vector3 eye = new Vector3(0, 10, -20);
		Assert.True(Vector3.Dot(cam.transform.forward, -eye.normalized) > 0.999f);
		Assert.True((cam.transform.position - (eye + cam.transform.forward * 4)).magnitude < 0.001f);
		Host.Frames(1);
		Assert.Equal(new Vector3(1, 2, 3), cam.transform.position);
		Assert.Equal(350f, cam.transform.eulerAngles.x, 2);
		Assert.Equal(160f, cam.transform.eulerAngles.y, 2);
		Host.Frames(1);
		Assert.Equal(new Rect(0, 0, 1, 1), cam.rect);
	}

	[Fact]
	public void FadeCommandsOnBothLayers()
	{
		TestUtil.StartMain("frame\ni 10 4126\nframe\ni 10 28672\nframe\ni 10 22528\nf 1 0 0\nframe\ni 10 16384\n");
		Assert.NotEqual(0, Global.Flag & (int)GLOBAL_FLAG.FADE);
		Host.Frames(1);
		Assert.Equal(Color.white, Col("FadeForMenu"));
		Host.Frames(1);
		Assert.Equal(new Color(1, 0, 0, 1), Col("FadeForMenu"));
		Host.Frames(1);
		Assert.Null(GameObject.Find("FadeForMenu"));
		Host.Frames(25);
		Assert.False(Fade.IsEnd());
		Host.Frames(1);
		Assert.True(Fade.IsEnd());
		Assert.Equal(0, Global.Flag & (int)GLOBAL_FLAG.FADE);
		Assert.Equal(Color.black, Col("FadeForBG"));
		// The front layer's constant selects the menu plane.
		Fade.SetLayer(Fade.frontLayerNo);
		Fade.SetFadeOutWhite(0);
		Assert.Equal(Color.white, Col("FadeForMenu"));
	}

	// The countdown holds while PAUSE_INTERVAL is set (the bit survives the core's echo); a timed
	// fade-in starts from the alpha reached.
	[Fact]
	public void FadeHoldsOnPauseIntervalAndFadesInFromCurrentAlpha()
	{
		TestUtil.StartMain("frame\ni 10 4106\n");
		Global.Flag |= (int)GLOBAL_FLAG.PAUSE_INTERVAL;
		Host.Frames(20);
		Assert.Equal(0.1f, Col("FadeForBG").a, 4);
		Global.Flag &= ~(int)GLOBAL_FLAG.PAUSE_INTERVAL;
		Host.Frames(4);
		Fade.SetLayer(0);
		Fade.SetFadeIn(10);
		Host.Frames(5);
		Assert.Equal(0.25f, Col("FadeForBG").a, 4);
	}

	// Without NEON the core's frames and the fades run on fixed steps, here one every second frame.
	[Fact]
	public void FadeCountsFixedStepsInFixedUpdateMode()
	{
		Boot.s_useFixedUpdate = true;
		try {
			TestUtil.StartMain("frame\ni 10 4106\n");
			Time.fixedDeltaTime = 1 / 30f;
			Assert.NotNull(GameObject.Find("FadeCTRL").GetComponent<FadeEx>());
			Host.Frames(14);
			Assert.False(Fade.IsEnd());
			Host.Frames(10);
			Assert.True(Fade.IsEnd());
		} finally {
			Boot.s_useFixedUpdate = false;
		}
	}

	[Fact]
	public void BackColorSetsAndFades()
	{
		TestUtil.StartMain("frame\ni 9\nf 1 0 0 0 0 1\n");
		Color red = new Color(1, 0, 0, 1), blue = new Color(0, 0, 1, 1), green = new Color(0, 1, 0, 1);
		Mesh mesh = GameObject.Find("BackColor").GetComponent<MeshFilter>().mesh;
		Assert.Equal(new[] { red, red, blue, blue }, mesh.colors);
		BackColor.SetColor(green, 4);
		Host.Frames(2);
		Assert.NotEqual(green, mesh.colors[0]);
		Host.Frames(2);
		Assert.Equal(new[] { green, green, green, green }, mesh.colors);
	}

	[Fact]
	public void ScreenEffectPlaysOnCapturedScreen()
	{
		TestUtil.StartMain("frame\ni 36 3\n");
		Assert.NotNull(GameObject.Find("ScreenEffect").GetComponent<Capture>());
		Host.Frames(2);
		Material mat = GameObject.Find("ScreenEffect").renderer.material;
		Assert.Equal("Custom/ScreenEffect3", mat.shader.name);
		Assert.Equal(Screen.width, mat.mainTexture.width);
		Host.Frames(30);
		Assert.Null(GameObject.Find("ScreenEffect"));
	}

	[Fact]
	public void SoundPlaysStopsFadesAndPauses()
	{
		TestUtil.StartMain("frame\ni 39 5 37 300 37 301\nframe\ni 38 300 39 16386\nframe\n");
		Component[] src = GameObject.Find("Sound").GetComponents(typeof(AudioSource));
		AudioSource bgm = (AudioSource)src[0], se = (AudioSource)src[1], missing = (AudioSource)src[2];
		Assert.Equal("bgm_0005", bgm.clip.name);
		Assert.True(bgm.isPlaying && se.isPlaying);
		Assert.Null(missing.clip);
		Sound.SystemPause(true);
		Assert.False(bgm.isPlaying || se.isPlaying);
		Sound.SystemPause(false);
		Assert.True(bgm.isPlaying && se.isPlaying);
		Host.Frames(1);
		Assert.False(se.isPlaying);
		Assert.Equal(1, Sound.s_bgmState);
		Assert.True(bgm.isPlaying);
		Host.Frames(1);
		Assert.Equal(0, Sound.s_bgmState);
		Assert.False(bgm.isPlaying);
		// A one-shot SE ends after its clip (3 frames) and the quit dialog's "no" does not start it again.
		Sound.PlaySE(300);
		Host.Frames(4);
		Assert.False(se.isPlaying);
		Sound.SystemPause(true);
		Sound.SystemPause(false);
		Assert.False(se.isPlaying);
	}

	// A command id past the table throws in Update; as under Unity it is logged and the next frames run.
	[Fact]
	public void AScriptExceptionLeavesLaterFramesRunning()
	{
		TestUtil.StartMain("frame\ni 41\nframe\ni 29 1\n");
		Host.Frames(10);
		Assert.Contains("\nResetNativePacket\n", TestUtil.CoreLog());
	}

	[Fact]
	public void SceneChangeReRegistersPacketsThenClearsFlag()
	{
		TestUtil.StartMain("frame\ni 29 1\n");
		Assert.NotEqual(0, Global.Flag & GlobalFlag.SceneChanging);
		Assert.DoesNotContain("\nResetNativePacket", TestUtil.CoreLog());
		Host.Frames(10);
		Assert.Equal(0, Global.Flag & GlobalFlag.SceneChanging);
		string log = TestUtil.CoreLog();
		Assert.Contains("\nResetNativePacket\nMenuPortResetNativePacket\nParticleSystemResetNativePacket\n", log);
	}
}
