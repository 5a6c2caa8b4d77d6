// Menu ports driven by a core script: opening, item parameters, codes, data blocks, buttons, closing.
using UnityEngine;
using Xunit;

public class MenuTests
{
	static MenuParts Part(short port, int i)
	{
		return ((MenuPortItem)MenuPortSystem.Find(port)).m_partsList[i];
	}

	static string Text(MenuParts mp)
	{
		return mp.GetComponentInChildren<TextMesh>().text;
	}

	// The centre of a part's button box, in the world.
	static Vector3 Centre(MenuParts mp)
	{
		return mp.transform.TransformPoint(((BoxCollider)mp.collider).center);
	}

	// One frame of the first touch, at the screen point of a world position on the UI camera.
	static void Touch(Vector3 world, TouchPhase phase)
	{
		Vector3 p = TouchPad.m_camera.WorldToScreenPoint(world);
		Host.Touches.Add(new Touch { fingerId = 0, position = new Vector2(p.x, p.y), phase = phase });
		Host.Frame();
	}

	[Fact]
	public void YesNoMenuTakesTextsSendsTouchedButtonAndCloses()
	{
		// Port 7 opens as type 1 with the texts "Yes" and "No" (item parameters 0 and 1), and
		// closes on the 8th frame.
		TestUtil.StartMain("frame\nm 1 7 1 1\nm 4 7 6 1 0 0 89 101 115\nm 4 7 5 1 1 0 78 111\n"
			+ "frame\nframe\nframe\nframe\nframe\nframe\nframe\nm 5 7 0\nframe\n");
		Host.Frame();
		MenuParts back = Part(7, 0), yes = Part(7, 1), no = Part(7, 2);
		Assert.Equal(new[] { "Yes", "No" }, new[] { Text(yes), Text(no) });
		// A press that slides off its button sends nothing; a tap on "No" sends its id 1 and key.
		Touch(Centre(yes), TouchPhase.Began);
		Touch(Centre(yes) + new Vector3(0, 0, 50), TouchPhase.Moved);
		Touch(Centre(yes) + new Vector3(0, 0, 50), TouchPhase.Ended);
		Touch(Centre(no), TouchPhase.Began);
		Touch(Centre(no), TouchPhase.Ended);
		Host.Frames(5);
		Assert.Equal(new[] { "menu: 7 3 0 1 16" }, System.Array.FindAll(TestUtil.CoreLog().Split('\n'), l => l.StartsWith("menu:")));
		Assert.Null(MenuPortSystem.Find(7));
		Assert.True(back == null && yes == null && no == null);
	}

	[Fact]
	public void PacketBlocksRunInOrderAndDataWaitsForItsCode()
	{
		// One packet: money window on port 3 with the int 70000 (low half 4464, high half 1); a debug
		// item on port 4, closed at once; sugoroku arrows on port 9 with two data blocks, the floats
		// (1, 2, -3) and 90, then code 0 "move" and "turn" reading them in turn; money code 1 = 1.
		TestUtil.StartMain("frame\nm 1 3 1 2\nm 4 3 5 0 0 0 4464 1\nm 1 4 1 0\nm 5 4 0\nm 1 9 1 87\n"
			+ "m 4 9 7 3 0 16256 0 16384 0 -16320\nm 4 9 3 3 0 17076\nm 4 9 3 2 0 256\nm 4 9 3 2 0 512\n"
			+ "m 4 3 3 2 1 1\nframe\n");
		Host.Frame();
		Assert.Equal("70000", Text(Part(3, 0)));
		Assert.Equal(eIndent.CalcScreenPosition(8, 2, 0, 574.5f), Part(3, 0).transform.position);
		Assert.Null(MenuPortSystem.Find(4));
		Transform arrow = Part(9, 0).transform;
		Assert.Equal(new Vector3(1, 2, -3), arrow.position);
		Assert.Equal(90f, arrow.eulerAngles.y, 3);
	}

	[Fact]
	public void PartsStandOnTheirAnchorPointsOfTheScreen()
	{
		// Money (type 2): the window's top-right corner is its origin, 2 past the screen's, and the
		// amount stands 12 left of and 20 below it. Scope (type 92): the back button hangs under
		// its window but stands 152.5 right of and 75 above the screen's bottom centre; a tap there
		// sends its id 0 and key 512.
		TestUtil.StartMain("frame\nm 1 3 1 2\nm 1 7 1 92\nframe\nframe\nframe\nframe\n");
		Host.Frame();
		Assert.Equal(eIndent.CalcScreenPosition(2, 2, 4, 2) + new Vector3(-12, 0, -20), Part(3, 0).GetComponentInChildren<TextMesh>().transform.position);
		Vector3 back = Centre(Part(7, 1));
		Assert.True(back == eIndent.CalcScreenPosition(7, 152.5f, 4, 75));
		Touch(back, TouchPhase.Began);
		Touch(back, TouchPhase.Ended);
		Host.Frames(2);
		Assert.Equal(new[] { "menu: 7 3 0 0 512" }, System.Array.FindAll(TestUtil.CoreLog().Split('\n'), l => l.StartsWith("menu:")));
	}
}
