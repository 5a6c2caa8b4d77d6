// Menu screens: every menu type of the table, and each family of menus driven by a core script.
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using Xunit;

public class MenuScreenTests
{
	// Script lines: open port p as menu type t, item parameter (id, sub) as a string or an int, code c = v, data block, n empty frames.
	static string O(int p, int t) { return $"m 1 {p} 1 {t}\n"; }
	static string S(int p, int id, int sub, string s) { return $"m 4 {p} {3 + s.Length} 1 {id} {sub} {string.Join(" ", s.Select(c => (int)c))}\n"; }
	static string I(int p, int id, int sub, int v) { return $"m 4 {p} 5 0 {id} {sub} {(short)v} {v >> 16}\n"; }
	static string C(int p, int c, int v) { return $"m 4 {p} 3 2 {c} {v}\n"; }
	static string F(int n) { return string.Concat(Enumerable.Repeat("frame\n", n)); }

	static MenuParts Part(int port, int i) { return ((MenuPortItem)MenuPortSystem.Find((short)port)).m_partsList[i]; }
	static string[] Texts(Component c) { return c.GetComponentsInChildren<TextMesh>(true).Select(t => t.text).ToArray(); }
	static Transform Child(Component c, string name) { return c.GetComponentsInChildren<Transform>(true).First(t => t.name == name); }
	static string[] Sent() { return TestUtil.CoreLog().Split('\n').Where(l => l.StartsWith("menu:")).ToArray(); }
	static Color Color(Component c) { return c.GetComponent<Renderer>().sharedMaterial.color; }

	// A touch on the centre of the part's button box, then its release, one frame each.
	static void Tap(MenuParts mp)
	{
		Vector3 p = TouchPad.m_camera.WorldToScreenPoint(mp.transform.TransformPoint(((BoxCollider)mp.collider).center));
		foreach (TouchPhase ph in new[] { TouchPhase.Began, TouchPhase.Ended }) {
			Host.Touches.Add(new Touch { position = new Vector2(p.x, p.y), phase = ph });
			Host.Frame();
		}
	}

	// A resource folder of the test's own with one file.
	static void Resource(string path, byte[] data)
	{
		string dir = Path.Combine(TestUtil.Dir, "res");
		Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(dir, path)));
		File.WriteAllBytes(Path.Combine(dir, path), data);
		Host.ResourceFolders.Insert(0, dir);
	}

	static int Objects()
	{
		return ((ICollection)typeof(Host).GetField("s_objects", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Count;
	}

	[Fact]
	public void EveryMenuTypeBuildsAndClosesLeavingNothing()
	{
		// Type t opens on port t in one frame and closes in the next (StartMain plays the first frame).
		var script = new StringBuilder("frame\n");
		for (int t = 0; t < 102; t++) {
			script.Append("frame\n" + O(t, t) + "frame\n" + $"m 5 {t} 0\n");
		}
		TestUtil.StartMain(script.ToString());
		var window = MenuMessage.m_window;
		int before = Objects();
		for (int t = 0; t < 102; t++) {
			Host.Frame();
			Assert.Equal((t, true), (t, MenuPortSystem.Find((short)t) is MenuPortItem));
			Host.Frame();
			Assert.Equal((t, before), (t, Objects()));
		}
	}

	[Fact]
	public void BattleStatusShakesThenAppliesRedBarAndNumbersHop()
	{
		// Frame 1: mesh chara 0; status slot 0 with HP bar 33, cursor on slot 2; battle info and
		// target texts; the command buttons. Frame 2 (chara 0 set before the camera): slot 0 shakes
		// (code 0 = 8) and 77 hops over chara 0. The last frame releases chara 0.
		Boot.s_useFixedUpdate = false;
		TestUtil.StartMain("frame\ni 22 0 5\n" + O(1, 29) + I(1, 0, 5, 33) + C(1, 5, 2) + O(2, 38) + S(2, 2, 0, "Slime") + O(3, 33)
			+ S(3, 0, 0, "Bat") + O(4, 43) + O(5, 30) + "frame\n" + C(1, 0, 8) + "m 4 4 4 3 0 10 77\n" + C(4, 0, 0) + F(60) + "frame\ni 22 0 -1\n");
		Transform cam = Camera.main.transform, red = Child(Part(1, 3), "bar8");
		GameObject.Find("MeshChara").transform.position = cam.position + cam.forward * 10;
		MenuParts shake = Part(1, 1);
		Assert.IsType<ShakeFrame>(shake);
		Assert.Equal(new Vector3(22, 0, -15), Part(1, 13).transform.localPosition);
		Assert.Contains("Slime", Texts(Part(2, 0)));
		Assert.Contains("Bat", Texts(Part(3, 2)));
		float rest = shake.transform.localPosition.x;
		var xs = new float[8];
		for (int i = 0; i < 8; i++) {
			Assert.Equal(1f, red.localScale.x);
			Host.Frame();
			xs[i] = shake.transform.localPosition.x - rest;
		}
		Assert.Equal(new float[] { 2, -2, 2, -2, 2, -2, 2, 0 }, xs);
		Assert.Equal(0.5f, red.localScale.x, 3);
		var hop = (HoppingNumber)Object.FindObjectOfType(typeof(HoppingNumber));
		float z = hop.transform.position.z;
		Assert.Equal("77", Texts(hop)[0]);
		Tap(Part(5, 2));
		Host.Frames(22);
		Assert.True(hop.transform.position.z < z - 10);
		Host.Frames(30);
		Assert.True(hop == null);
		Assert.Equal(new[] { "menu: 5 3 0 1 16" }, Sent());
	}

	[Fact]
	public void ShopListAndBuyInfoTakeTextsAndPageCodes()
	{
		TestUtil.StartMain("frame\n" + O(1, 58) + S(1, 0, 1, "Herb") + C(1, 5, 0) + O(2, 60) + S(2, 4, 0, "Sword") + S(2, 4, 5, "1/2") + C(2, 4, 0) + F(2));
		Assert.Contains("Herb", Texts(Part(1, 1)));
		Assert.False(Part(1, 16).gameObject.activeSelf);
		Assert.Equal(new[] { "Sword", "1/2" }, Texts(Part(2, 0)).Where(t => t != null && t != "").ToArray());
		Assert.False(Part(2, 1).gameObject.activeInHierarchy);
	}

	[Fact]
	public void CasinoAndSlimeRaceBetButtonsSendUpAndDown()
	{
		// The slot's up button, then (after the slime race bets open over it) a race bet's down button.
		TestUtil.StartMain("frame\n" + O(1, 47) + I(1, 1, 0, 5) + F(2) + "frame\n" + O(2, 101) + S(2, 0, 1, "@5 10@0") + F(3));
		Assert.Contains("5", Texts(Part(1, 1)));
		Tap(Part(1, 3));
		Host.Frame();
		Assert.Contains("<color=#ff4242ff> 10</color>", Texts(Part(2, 0)));
		Tap(Part(2, 4));
		Host.Frame();
		Assert.Equal(new[] { "menu: 1 3 0 1 1", "menu: 2 3 0 10 2" }, Sent());
	}

	[Fact]
	public void StartMenusNameEntryKeysAndTapPrompt()
	{
		// Start menu 2 with code 0; name entry showing "AB"; the title's blinking prompt, restarted
		// by code 0 on frame 46.
		TestUtil.StartMain("frame\n" + O(1, 53) + C(1, 0, 0) + O(2, 55) + S(2, 0, 0, "AB") + O(3, 73) + F(45) + C(3, 0, 0) + F(2));
		Assert.Equal("frame216", Part(1, 0).name);
		// Code 0 hides the icon button (entry 6, after the frame, the title and four buttons), not the title.
		Assert.True(Part(1, 1).gameObject.activeSelf);
		Assert.False(Part(1, 6).gameObject.activeSelf);
		Assert.Contains("AB", Texts(Part(2, 0)));
		Tap(Part(2, 6));
		Tap(Part(2, 71));
		Host.Frames(40);
		Renderer prompt = Part(3, 0).GetComponentInChildren<Renderer>();
		Assert.False(prompt.enabled);
		Host.Frame();
		Assert.True(prompt.enabled);
		Assert.Equal(new[] { "menu: 2 3 0 67 0", "menu: 2 3 0 8 0" }, Sent());
	}

	[Fact]
	public void StatusAndItemInfoTakeTextsIconsAndColours()
	{
		TestUtil.StartMain("frame\n" + O(1, 14) + S(1, 0, 0, "Hero") + C(1, 0, 1) + I(1, 1, 0, 3)
			+ O(2, 10) + I(2, 0, 0, 12) + S(2, 0, 1, "Herb") + C(2, 0, 0) + F(2));
		MenuParts back = Part(1, 0), header = Part(2, 0);
		Assert.Contains("Hero", Texts(back));
		Assert.Equal(MenuParts.s_colorList[2], Color(back));
		Assert.NotNull(Child(back, "icon29"));
		Assert.Equal(MenuParts.s_colorList[3], Color(back.GetComponentInChildren<TextMesh>()));
		Assert.NotNull(Child(header, "icon12"));
		Assert.Contains("Herb", Texts(header));
		Assert.False(header.GetComponentsInChildren<TextMesh>(true)[4].gameObject.activeSelf);
	}

	[Fact]
	public void CityMapMarkAndWorldMapWithPatches()
	{
		// City map "shop" with the mark on pixel (4, 2) and icon 33; then the world map (all four
		// patches, bits 0-3) centred on x 512, over a white base map.
		TestUtil.StartMain("frame\n" + O(1, 25) + S(1, 0, 0, "shop") + C(1, 1, 4) + C(1, 2, 2) + C(1, 4, 33)
			+ "frame\n" + O(2, 26) + C(2, 0, 15) + C(2, 1, 512) + F(4));
		Resource("Menu/map/dq5ds_lmap0.bytes", Enumerable.Repeat((byte)255, 3 << 20).ToArray());
		MenuParts map = Part(1, 2), mark = Part(1, 1);
		Assert.Equal(map.transform, mark.transform.parent);
		Assert.Equal(new Vector3(3, 1, -1.5f), mark.transform.localPosition);
		Assert.NotNull(Child(mark, "icon33"));
		Tap(Part(1, 0));
		Host.Frame();
		Assert.Equal(new[] { "menu: 1 3 0 -1 1" }, Sent());
		Material world = Part(2, 2).renderer.sharedMaterial;
		Color32[] px = ((Texture2D)world.mainTexture).GetPixels32();
		Assert.Equal(new byte[] { 255, 0, 255, 0 }, new[] { px[351 + 64 * 1024].r, px[352 + 64 * 1024].r, px[640 + 288 * 1024].g, px[639 + 288 * 1024].g });
		Assert.Equal(new Vector2(0.375f, 0), world.GetTextureOffset("_MainTex"));
	}

	[Fact]
	public void NetworkPagesThroughPresentCodesAndShowsInputCode()
	{
		NetConnection.s_presentcodeList = Enumerable.Range(0, 3).Select(i => new NetConnection.PRESENT_CODE { m_title = "t" + i, m_msg = "m" + i, m_code = "c" + i }).ToArray();
		NetConnection.s_inputCode = "AB12";
		TestUtil.StartMain("frame\n" + O(1, 77) + C(1, 0, 0) + O(2, 78) + "frame\n" + C(1, 0, 1) + "frame\n" + C(1, 0, 1));
		MenuParts root = Part(1, 0);
		Assert.Equal(new[] { "t0", "m0", "c0", "t1", "m1", "c1", "1/2" }, Texts(root).Skip(1).ToArray());
		Host.Frame();
		Assert.Equal(new[] { "t2", "m2", "c2", "", "", "", "2/2" }, Texts(root).Skip(1).ToArray());
		Host.Frame();
		Assert.Equal("1/2", Texts(root)[7]);
		Assert.Equal("\uFF21\t\t\uFF22\t\t\uFF11\t\t\uFF12", Texts(Part(2, 0))[0]);
	}

	[Fact]
	public void MuseumMemoAndEncyclopediaBackground()
	{
		TestUtil.StartMain("frame\n" + O(1, 69) + S(1, 3, 0, "Memo3") + C(1, 3, 0) + O(2, 28) + C(2, 13, 0) + F(2));
		Assert.Contains("Memo3", Texts(Part(1, 7)));
		Assert.False(Part(1, 7).gameObject.activeSelf);
		Assert.False(Part(2, 4).gameObject.activeSelf);
		MenuParts back = Part(2, 17);
		Assert.Equal(Camera.main.transform, back.transform.parent);
		Assert.Equal(new Vector3(0, 0, 20), back.transform.localPosition);
	}

	[Fact]
	public void SugorokuRootDiceAndShopPicture()
	{
		TestUtil.StartMain("frame\n" + O(1, 86) + S(1, 6, 0, "Gold 10") + O(3, 88) + I(3, 0, 0, 6) + O(4, 90) + C(4, 0, 1) + C(4, 0, 0) + F(4));
		var root = (MenuPortItem)MenuPortSystem.Find(1);
		Assert.Contains("Gold 10", Texts(Part(1, 0)));
		Assert.Contains("6", Texts(Part(3, 0)));
		Assert.Equal("yorozu_pic", Part(4, 0).renderer.sharedMaterial.mainTexture.name);
		Tap(root.m_partsList[root.m_partsList.Count - 1]);
		Host.Frame();
		Assert.Equal(new[] { "menu: 1 3 0 3 32" }, Sent());
	}

	// In Japanese (0) and English (1), each with its own line height.
	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	public void LicenceSplitsTextScrollsByDragAndPolicySends(int lang)
	{
		// 300 lines of licence: split after line 244, the second half below the first; a drag of 80 pixels up scrolls 80 pixels' worth of the 450-wide screen.
		GetLangages.m_langagesNumber = lang;
		TestUtil.StartMain("frame\nframe\n" + O(1, 80) + F(6));
		Resource("Menu/License_list_A.txt", Encoding.UTF8.GetBytes(string.Concat(Enumerable.Range(0, 300).Select(i => "L" + i + "\n"))));
		Host.Frame();
		var bar = (LicenseScrollBar)Part(1, 2);
		string[] texts = Texts(Part(1, 1));
		Assert.Equal(244, texts[0].Count(c => c == '\n'));
		Assert.StartsWith("L244\n", texts[1]);
		Assert.True(Part(1, 1).GetComponentsInChildren<TextMesh>()[1].transform.localPosition.y < -3000);
		Host.Frame();
		Vector3 knob = bar.transform.localPosition;
		Host.Touches.Add(new Touch { position = new Vector2(0, Screen.height - 80), phase = TouchPhase.Began });
		Host.Frame();
		Host.Touches.Add(new Touch { position = new Vector2(0, Screen.height), phase = TouchPhase.Moved });
		Host.Frame();
		Host.Frame();
		Assert.Equal(bar.m_textS + 80 * 450f / Screen.width, bar.m_target.position.z, 3);
		Assert.True(bar.transform.localPosition.z < knob.z);
		Tap(Part(1, 4));
		Host.Frame();
		Assert.Equal(new[] { "menu: 1 3 0 0 0" }, Sent());
	}
}
