using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The world field, characters, meshes, rise icons, models and particles, played by the core (NativeManager commands 13-34 and 40).</summary>
public class WorldTests : System.IDisposable
{
	static System.Type s_nm = typeof(MainLoop).Assembly.GetType("NativeManager");

	/// <summary>Forgets the map and every slot, whose objects the next Host.Reset destroys under them.</summary>
	public void Dispose()
	{
		s_nm.GetField("m_fld_load", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		foreach (string f in new[] { "m_chara", "m_dssa", "m_rise", "m_model" }) {
			System.Array a = N<System.Array>(f);
			System.Array.Clear(a, 0, a.Length);
		}
	}

	static T S<T>(System.Type t, string name)
	{
		return (T)t.GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
	}
	static T N<T>(string name) { return S<T>(s_nm, name); }
	static Chara Ch(int slot) { return N<Chara[]>("m_chara")[slot]; }
	static MeshChara Mc(int slot) { return N<MeshChara[]>("m_dssa")[slot]; }
	static void Near(Vector3 e, Vector3 a) { Assert.True(e == a, e + " != " + a); }

	[Fact]
	public void WorldField()
	{
		// Field up; a field-mode chara floats with the zoom; tiles, symbols (19 a volcano), symbol scale and priority, hiding, tint; then released.
		TestUtil.StartMain("frame\ni 29 1\nframe\n" +
			"i 13 0 0x1005 32 0 32 -1 30 0 0 2 4 1 2 17 18 31 0x301 31 0x1302 31 0x9001 31 0x8002 35\n" +
			"f 2 64 32 10 20 0.5 0 0 1 2 -40 0.5 0.5 0.5\nframe\ni 29 0\n");
		Assert.False(MainLoop.m_camera.enabled);
		Host.Frame();
		Camera fc = GameObject.Find("FieldCamera").camera;
		Near(new Vector3(64, 400, -32), fc.transform.position);
		Assert.Equal(256 / fc.aspect, fc.orthographicSize, 3);
		Vector2[] uv = GameObject.Find("Field").GetComponent<MeshFilter>().mesh.uv;
		Assert.True(uv[4] == new Vector2(2 / 16f, 1) && uv[100] == new Vector2(1 / 16f, 15 / 16f) && uv[8] == Vector2.zero);
		Assert.Contains("FieldSet w=2 h=2 zoom=1", TestUtil.CoreLog());
		Transform chara = Ch(0).m_chara;
		Near(new Vector3(-51.839996f, 51.839996f, 51.839996f) * 2, chara.localScale);
		FieldSymbol[] sym = S<FieldSymbol[]>(typeof(Field), "m_symbols");
		Near(new Vector3(10, -40, -20), sym[1].m_symbol.transform.position);
		Near(new Vector3(2, 1, 2), sym[1].m_symbol.transform.localScale);
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 0.5f), sym[1].m_material.color);
		Assert.NotNull(sym[2].m_symbol.GetComponent<Volcano>());
		Assert.False(sym[2].m_symbol.activeSelf);
		Host.Frame();
		Assert.True(GameObject.Find("Field") == null && chara == null && Ch(0) == null);
		Assert.True(MainLoop.m_camera.enabled);
	}

	[Fact]
	public void Characters()
	{
		// Slot 0: scale, translucent colour, position, pattern (2,3), separate shadow with position and alpha, pose to size type 2.
		// Slot 1 in field mode at a field position; then slot 0 off, slot 1 lying (dir 0x4000, offset 0.5), a camera move, release;
		// then scale, colour and field position for the empty slot 0, whose operands are read and skipped, and slot 2 loads.
		TestUtil.StartMain("frame\ni 13 0 0x180005 13 1 0x1006 14 0x7800 0x302 14 0x8001 16 0x3F00 19 0x28000700\n" +
			"f 2 1 1 1 0.5 1 2 3 10 20 30 5 6 7 0.25\n" +
			"frame\ni 15 0 0 17 0x4000701 18 0 2048 11 1\nf 0 1 -5\nframe\ni 13 0 -1 14 0x9800 13 2 5\nf 2 1 1 1 1 1 2 3\n");
		Chara c = Ch(0), f = Ch(1);
		Near(new Vector3(3.6f, 3.6f, 1.8f), c.m_chara.localScale);
		Assert.Equal(0.5f, c.m_material.color.a);
		Near(new Vector3(1, 2, 3), c.m_chara.position);
		Assert.True(new Vector2(0.5f, 0.5f) == c.m_material.GetTextureOffset("_MainTex"));
		Near(new Vector3(5, 6, 7.25f), c.m_shadow.position);
		Assert.Equal(0.25f, c.m_shadow.renderer.material.color.a);
		Assert.Equal(0.4f, c.m_chara.GetComponent<MeshFilter>().sharedMesh.vertices[1].x);
		Assert.True(f.m_chara.gameObject.layer == 9 && !f.m_chara.renderer.enabled);
		Near(new Vector3(10, 30, -20), f.m_chara.position);
		Near(new Vector3(10, -1, -20), f.m_shadow.position);
		Host.Frame();
		// The separate shadow keeps its own visibility; billboards turn to the moved camera.
		Assert.True(!c.m_chara.renderer.enabled && c.m_shadow.renderer.enabled);
		Assert.True(c.m_chara.rotation == SceneCamera.s_billboardRot && SceneCamera.s_billboardRot != Quaternion.identity);
		Quaternion lie = S<Quaternion>(typeof(Chara), "s_lieBillboardRot") * Quaternion.Euler(0, 90, 0);
		Assert.True(f.m_chara.rotation == lie);
		float up = 0.27f + S<float[]>(typeof(Chara), "s_lieTiltOffsets")[1];
		Near(new Vector3(9.95f, 30.5f, -20) + lie * Vector3.up * up, f.m_chara.position);
		Assert.Equal(0.32f, f.m_chara.GetComponent<MeshFilter>().sharedMesh.vertices[0].z);
		Transform t = c.m_chara;
		Host.Frame();
		Assert.True(t == null && Ch(0) == null && Ch(2) != null);
	}

	[Fact]
	public void MeshesRiseIconsAndModels()
	{
		// A map (so model animations are watched); meshes 0 (drawn, shader 2, colour, offset), 1 (page 1000, ortho, on) and 24 (drawn empty);
		// rise icon 0 placed, slot 16 blinks the pad; model 0 shown, scaled, tinted, placed, turned, playing Take 001 (3 frames).
		TestUtil.StartMain("frame\ns 0 none\n" +
			"i 0 0 22 0 5 22 1 1000 22 24 5 23 0 4 200 0 1 3 3 1 2 23 24 0 25 0x200 26 0 27 0 28 1 24 1 1 20 0 7 21 0 20 16 0 33 0 1 34 0xF900 0\n" +
			"f 1 2 3 0 0 -1 -1 0 1 0 1 -1 0 1 1 1 1 0 0 1 -1 1 0 0 0 0 0.5 0.25 1 0.25 0.5 4 5 6 0.5 2 2 2 1 0 0 1 7 8 9 0 90 0\n" +
			"frame\ni 23 0 0\nf 0 0 0\nframe\nframe\nframe\nframe\nframe\ni 22 0 -1 20 0 -1 33 0 -1\n");
		MeshChara m = Mc(0), m1 = Mc(1);
		Mesh a = m.m_meshFilter.mesh;
		Assert.True(a.vertices[2] == new Vector3(1, 1, 0) && a.colors32[3].a == 200);
		Assert.Equal(new[] { 0, 1, 3, 3, 1, 2 }, a.triangles);
		Near(new Vector3(1, 2, 3), m.m_chara.position);
		Assert.True(m.m_chara.renderer.enabled && m.m_material.shader.name == "Custom/MeshAdd");
		Assert.Equal(new Color(0.5f, 0.25f, 1, 1), m.m_material.color);
		Assert.True(new Vector2(0.25f, 0.5f) == m.m_material.GetTextureOffset("_MainTex"));
		Assert.True(m1.m_material.shader.name == "Custom/CharaEx" && m1.m_chara.gameObject.layer == 11 && m1.m_chara.rotation == Quaternion.identity);
		Riseup r = N<Riseup[]>("m_rise")[0];
		Near(new Vector3(4, 5, 6), r.m_obj.position);
		Assert.True(r.m_material.color.a == 0.5f && r.m_obj.rotation == SceneCamera.s_billboardRot && S<bool>(typeof(TouchPad), "l_padBlink"));
		FbxObject x = N<FbxObject[]>("m_model")[0];
		Assert.True(x.m_obj.gameObject.activeSelf && x.m_obj.localScale == new Vector3(2, 2, 2) && x.m_obj.position == new Vector3(7, 8, 9));
		Assert.True(x.m_materials[0].color.Equals(new Color(1, 0, 0, 1)) && x.m_obj.rotation == Quaternion.Euler(0, 90, 0) && x.m_obj.animation.IsPlaying("Take 001"));
		Host.Frame();
		// The meshes swap; slots below 24 not drawn this frame are hidden, slot 24 keeps its state.
		Assert.True(m.m_mesh2 == a && m.m_meshFilter.mesh != a);
		Assert.True(!m1.m_chara.renderer.enabled && Mc(24).m_chara.renderer.enabled);
		Host.Frames(4);
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(TestUtil.CoreLog(), "input: 1 4096\n"));
		Transform t = m.m_chara;
		Host.Frame();
		Assert.True(t == null && r.m_obj == null && x.m_obj == null && Mc(0) == null);
	}

	[Fact]
	public void Particles()
	{
		// Particles 0 and 2 in group 1 (0 moving up by 1 a frame), 1 free; group 1 started (page 5, half-size 0.5, cell 0.25 x 0.125) and drawn,
		// drawn again, then (after the arrays are handed again) drawn with a new position and stopped.
		TestUtil.StartMain("frame\np 1 0 1 0 1\np 0 0 1 2 3 9 9 9 4 5 6\np 2 0 0 1 0\np 3 2 0.5 0.25\np 4 0 255 0 0 128\n" +
			"i 40 0x100 5 40 0x101\nf 0.5 0.25 0.125\nframe\ni 40 0x101\nframe\np 0 2 7 7 7\ni 40 0x101 40 0x102\n");
		Mesh m = GameObject.Find("Particle").GetComponent<MeshFilter>().mesh;
		Vector3[] v = m.vertices;
		Quaternion q = SceneCamera.s_billboardRot;
		Assert.Equal(8, v.Length);
		Near(new Vector3(1, 2, 3) + q * new Vector3(-0.5f, -0.5f, 0), v[0]);
		Near(new Vector3(4, 5, 6) + q * new Vector3(0.5f, 0.5f, 0), v[6]);
		Assert.True(m.uv[4] == new Vector2(0.5f, 0.25f) && m.uv[6] == new Vector2(0.75f, 0.375f));
		Assert.Equal(new Color32(255, 0, 0, 128), m.colors32[0]);
		Host.Frame();
		Near(new Vector3(1, 3, 3), (m.vertices[0] + m.vertices[2]) / 2);
		ParticleSystem.ResetNativePacket();
		Host.Frame();
		Near(new Vector3(7, 7, 7), (m.vertices[4] + m.vertices[6]) / 2);
		Assert.Contains("ParticleSystemResetNativePacket", TestUtil.CoreLog());
		Assert.True(GameObject.Find("Particle") == null);
	}

	[Fact]
	public void WorldRules()
	{
		// An opaque colour leaves the shared shadow; the first translucent one gives the shadow its own material, which keeps fading after.
		// Rise slot 15 loads and blinks, then releases and stops. A placed symbol only changes alpha, except slot 24, which changes picture.
		// Symbol 1's quad is its tile, 64 units square.
		TestUtil.StartMain("frame\ni 29 1 13 0 5 14 0x1000 20 15 3 31 0x518 31 0x503 31 0x104\nf 1 1 1 1 0 0 1 0 0 1 0 0 1\n" +
			"frame\ni 14 0x1000 20 15 -1 31 0x618 31 0x603\nf 1 1 1 0.5 0 0 0.5 0 0 0.5\nframe\ni 14 0x1000\nf 1 1 1 1\n");
		Chara c = Ch(0);
		Material shared = S<Material>(typeof(Chara), "s_matCharaShadow");
		Assert.True(c.m_shadow.renderer.sharedMaterial == shared && N<Riseup[]>("m_rise")[15] != null && S<bool>(typeof(TouchPad), "l_padBlink"));
		Host.Frame();
		Assert.True(N<Riseup[]>("m_rise")[15] == null && !S<bool>(typeof(TouchPad), "l_padBlink"));
		FieldSymbol[] sym = S<FieldSymbol[]>(typeof(Field), "m_symbols");
		Assert.True(sym[24].m_symbol.GetComponent<MeshFilter>().mesh.uv[0] == new Vector2(FieldSymbol.s_symbols[6].x, FieldSymbol.s_symbols[6].y));
		Assert.True(sym[3].m_symbol.GetComponent<MeshFilter>().mesh.uv[0] == new Vector2(FieldSymbol.s_symbols[5].x, FieldSymbol.s_symbols[5].y));
		Assert.Equal(0.5f, sym[3].m_material.color.a);
		Assert.True(sym[4].m_symbol.GetComponent<MeshFilter>().mesh.vertices[2] == new Vector3(64, 0, -64));
		Host.Frame();
		Assert.True(c.m_shadow.renderer.sharedMaterial != shared && c.m_shadow.renderer.sharedMaterial.color.a == 1);
	}
}
