using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The slime-touch game (SlimeTouchPort) on the shipped placeholder models, played by core scripts.</summary>
public class SlimeTouchTests
{
	static string Frames(int n, string line = "") { return string.Concat(Enumerable.Repeat("frame\n" + line, n)); }

	/// <summary>The menu packets the core got.</summary>
	static string[] Menus() { return Regex.Matches(TestUtil.CoreLog(), "menu:.*").Cast<Match>().Select(m => m.Value).ToArray(); }

	/// <summary>Next frame's touch at an ortho-camera point.</summary>
	static void Touch(float x, float y, TouchPhase phase = TouchPhase.Began)
	{
		Host.Touches.Add(new Touch { position = SceneCamera.s_DSSAOrthoCamera.WorldToScreenPoint(new Vector3(x, y)), phase = phase });
	}

	/// <summary>Port 7 opens; touch goes on and box 4 is tapped; board 0 gets texture bes and clip 3 and is drawn 40 frames; the port closes.</summary>
	[Fact]
	public void SlimeTouch()
	{
		TestUtil.StartMain("frame\nm 3 7 1 0\nframe\nm 4 7 2 0 1\nframe\nframe\nm 4 7 4 2 8 5 2\n" + Frames(40, "m 4 7 2 1 4\n") + "frame\nm 5 7 0\n");
		Camera ortho = SceneCamera.s_DSSAOrthoCamera;
		Assert.False(MainLoop.m_camera.enabled);
		Host.Frame();
		Touch(31, -114);
		Host.Frames(3);
		GameObject board = GameObject.Find("board_p(Clone)");
		Renderer face = board.GetComponentInChildren<Renderer>();
		Assert.True(face.enabled);
		// the model is on a layer that the ortho camera draws
		Assert.NotEqual(0, ortho.cullingMask & 1 << face.gameObject.layer);
		Assert.Equal("bes", face.materials[1].mainTexture.name);
		Assert.Equal("Take 003", board.animation.clip.name);
		Host.Frames(40);
		// the stage was released (its cleaner re-binds the packets); the tap, then the board's state, and 30 frames (its clip) later its end
		string log = TestUtil.CoreLog();
		Assert.Contains("MenuPortResetNativePacket", log);
		Assert.Matches("menu: 7 2 0 4\n.*\n.*\nmenu: 7 2 1 16\n(.*\n){50,}menu: 7 2 2 0\n", log);
		Assert.True(MainLoop.m_camera.enabled && ortho.clearFlags == CameraClearFlags.Depth && ortho.transform.position == new Vector3(0, 0, 100) && !board);
	}

	/// <summary>Only a touch's first frame counts, inside a box, while touch is on.</summary>
	[Fact]
	public void TapsCountOnlyInsideBoxesWhileTouchIsOn()
	{
		// 1 open, 2 tap (off), 3 on, 4 tap between the rows, 5 moved into box 0, 6 tap box 7, 7 off, 8 tap box 7
		TestUtil.StartMain("frame\nm 3 7 1 0\nframe\nframe\nm 4 7 2 0 1\nframe\nframe\nframe\nframe\nm 4 7 2 0 0\nframe\n");
		Touch(-68, -75);
		Host.Frames(2);
		Touch(0, -95);
		Host.Frame();
		Touch(-68, -75, TouchPhase.Moved);
		Host.Frame();
		Touch(68, -155);
		Host.Frame();
		Host.Frame();
		Touch(68, -155);
		Host.Frames(2);
		Assert.Equal(new[] { "menu: 7 2 0 7" }, Menus());
	}

	/// <summary>A slot id below the boards restarts that slot itself; a bad texture or track is ignored; a looping model never ends.</summary>
	[Fact]
	public void BoardCommandRules()
	{
		// start (slot 1) and ase (3, looping) restarted; board 0 with texture 7, board 1 with track 6
		TestUtil.StartMain("frame\nm 3 7 1 0\nframe\nm 4 7 4 2 0 1 0 4 7 4 2 0 3 0 4 7 4 2 8 7 0 4 7 4 2 9 4 6\n" + Frames(70, "m 4 7 2 1 1 4 7 2 1 3\n"));
		Host.Frames(72);
		// the state (slots 1 and 3), then the end of start's 60 frames: slot 3 plays on
		Assert.Equal(new[] { "menu: 7 2 1 10", "menu: 7 2 2 8" }, Menus());
	}
}
