using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The credits roll (EndrollPort, Endroll, EndrollEx) on the shipped placeholder rolls, played by core scripts.</summary>
public class EndrollTests
{
	const float DY = 1.82f;

	static string Frames(int n) { return string.Concat(Enumerable.Repeat("frame\n", n)); }

	static Endroll Roll() { return ((EndrollPort)MenuPortSystem.Find(5)).m_drawInstance; }

	/// <summary>Port 5 opens on roll 2 and gets the move command; 100 frames later the core closes it.</summary>
	[Fact]
	public void Credits()
	{
		Boot.s_useFixedUpdate = false;
		TestUtil.StartMain("frame\nm 2 5 1 1\nframe\nm 4 5 1 0\n" + Frames(101) + "m 5 5 0\n");
		Camera main = MainLoop.m_camera, ortho = SceneCamera.s_DSSAOrthoCamera;
		Endroll roll = Roll();
		Assert.False(main.enabled || roll.renderer.enabled);
		Assert.Equal(CameraClearFlags.SolidColor, ortho.clearFlags);
		Host.Frame();
		Assert.True(roll.renderer.enabled && (ortho.cullingMask & 1 << roll.gameObject.layer) != 0);
		Assert.Equal(Endroll.POSITIVE_H + DY, roll.transform.position.y, 3);
		Host.Frame();
		Assert.Equal(Endroll.POSITIVE_H + 2 * DY, roll.transform.position.y, 3);
		Host.Frames(100);
		// roll 2's petals take anim ids 1 and 2 (its offset in the table is 4), then the end comes once
		string log = TestUtil.CoreLog();
		int p1 = log.IndexOf("menu: 5 2 0 1\n"), p2 = log.IndexOf("menu: 5 2 0 2\n"), end = log.IndexOf("menu: 5 1 1\n");
		Assert.True(0 < p1 && p1 < p2 && p2 < end && log.IndexOf("menu: 5 1 1\n", end + 1) < 0);
		Assert.True(main.enabled && ortho.clearFlags == CameraClearFlags.Depth && !roll);
	}

	/// <summary>Roll 6 runs on through its second part; its last petal ends it: the end goes out once, with that petal, and the roll stops.</summary>
	[Fact]
	public void LastRollEndsAtItsLastPetal()
	{
		Boot.s_useFixedUpdate = false;
		TestUtil.StartMain("frame\nm 2 5 1 5\nframe\nm 4 5 1 0\n");
		Host.Frames(240);
		float y = Roll().transform.position.y;
		Host.Frames(20);
		string log = TestUtil.CoreLog();
		Assert.Equal(y, Roll().transform.position.y);
		Assert.Contains("menu: 5 2 0 1 5 1 1\n", log);
		Assert.Single(Regex.Matches(log, " 5 1 1\n"));
	}

	/// <summary>The core's PAUSE flag holds the roll; in fixed-update mode it moves once per fixed step (here two a frame).</summary>
	[Fact]
	public void ScrollHoldsOnPauseAndGoesByFixedSteps()
	{
		Boot.s_useFixedUpdate = true;
		// steps: 1 open, 2 move (paused from here), 3-6 paused, 7 unpaused
		TestUtil.StartMain("frame\nm 2 5 1 0\nframe\nflag 0x80000\nm 4 5 1 0\n" + Frames(4) + "frame\nflag 0\n");
		Time.fixedDeltaTime = Time.deltaTime / 2;
		Host.Frames(2);
		Assert.IsType<EndrollEx>(Roll());
		Assert.Equal(Endroll.POSITIVE_H, Roll().transform.position.y);
		Host.Frames(2);
		Boot.s_useFixedUpdate = false;
		Assert.Equal(Endroll.POSITIVE_H + 4 * DY, Roll().transform.position.y, 3);
	}
}
