// Maps: FldObject and its chunk file, the map commands from the core, the map-priority scan.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>
/// Writes map files of chunks and loads them three ways: through FldObject directly, through the
/// core script's map commands in the main scene, and through the scan scene that writes
/// mapPriorty.txt. The helpers C, Map and Obj build the byte layout that ChunkFile walks. That
/// layout is a four-letter id, a size and the values for each chunk, with a four-byte zero end mark
/// after the last one. Each test adds the folder holding its maps to the resource folders so the
/// loads find them.
/// </summary>
public class MapTests
{
	// A chunk: id, size, then the values (float, string with its 0, anything else a u32).
	static byte[] C(string id, params object[] v)
	{
		MemoryStream m = new MemoryStream();
		BinaryWriter w = new BinaryWriter(m);
		w.Write(Encoding.ASCII.GetBytes(id));
		// Size placeholder, patched once all values are written.
		w.Write(0);
		foreach (object o in v) {
			if (o is float) w.Write((float)o);
			else if (o is string) { w.Write(Encoding.ASCII.GetBytes((string)o)); w.Write((byte)0); }
			else w.Write(unchecked((int)Convert.ToInt64(o)));
		}
		w.Seek(4, SeekOrigin.Begin);
		// The size counts only the values: the whole chunk less its 4-byte id and 4-byte size.
		w.Write((int)m.Length - 8);
		return m.ToArray();
	}

	// Writes DIR/map/NAME.bytes: the chunks and the end mark.
	static void Map(string dir, string name, IEnumerable<byte[]> chunks)
	{
		string f = Path.Combine(dir, "map", name + ".bytes");
		Directory.CreateDirectory(Path.GetDirectoryName(f));
		MemoryStream m = new MemoryStream();
		foreach (byte[] c in chunks) m.Write(c, 0, c.Length);
		m.Write(new byte[4], 0, 4);
		File.WriteAllBytes(f, m.ToArray());
	}

	// An object at (0,y,0) (map y, stored negated) with one triangle of material mat, or no mesh if mat < 0.
	static byte[] Obj(float y, int mat)
	{
		// No mesh: the nine placement floats, then a vertex count of 0 and a submesh count of 0.
		if (mat < 0) return C("OBJ ", 0f, y, 0f, 0f, 0f, 0f, 1f, 1f, 1f, 0, 0);
		// Placement (position, rotation, scale), then 3 vertices of position, uv, normal and
		// packed colour, then one submesh: material mat and the indices 0, 1, 2.
		return C("OBJ ", 0f, y, 0f, 0f, 0f, 0f, 1f, 1f, 1f, 3,
			0f, 0f, 0f, 0f, 0f, 0f, 0f, 1f, 0x7fff,
			1f, 0f, 0f, 1f, 0f, 0f, 0f, 1f, 0x7fff,
			0f, 1f, 0f, 0f, 1f, 0f, 0f, 1f, 0x7fff, 1, mat, 3, 0, 1, 2);
	}

	static GameObject Root() { return GameObject.Find("fld_root"); }

	static string TempDir()
	{
		string dir = Path.Combine(Path.GetTempPath(), "map-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	static void Start(string script)
	{
		TestUtil.StartMain(script);
		// Added after StartMain, so map files written to TestUtil.Dir are found by later loads.
		Host.ResourceFolders.Add(TestUtil.Dir);
	}

	[Fact]
	public void MapCommandsFromTheCore()
	{
		Start("frame\nframe\ns 0 t/a\ni 0 0x100\nframe\n"
			+ "i 3 1 4 1 7 2 2 0x02800000 5 0x20000 6 0x4000 8 0x20000007 8 0x40000000 8 0 35 1\nf 1 2 3 10 20 0.5 0.5 0.5\n"
			+ "frame\nframe\nframe\nframe\nframe\ns 1 t/none\ni 0 1 1\n");
		List<byte[]> map = new List<byte[]> { C("ETC ", 0xff0000ffu, 1), C("MAT ", 1f, 1f, 1f, 1f, 2000, "matA", "") };
		// Only object 0 gets a mesh, with material 0 (matA); the rest are empty placements at map
		// y 1 to 38.
		for (int i = 0; i < 39; i++) map.Add(Obj(i, i == 0 ? 0 : -1));
		map.Add(C("ANIM", 0, 2, 3, 0f, 0f, 0f, 0f, 90f, 0f));
		map.Add(C("CAM ", 1f, 2f, 3f, 0f, 0f, 0f, 2048, 4096));
		map.Add(C("FIX ", 7, 0, 3020));
		Map(TestUtil.Dir, "t/a", map);
		Host.Frames(2);
		Transform root = Root().transform;
		Assert.Equal(Vector3.one * 6, root.localScale);
		Assert.Equal(new Color(1, 0, 0, 1), GameObject.Find("BackColor").GetComponent<MeshFilter>().mesh.colors[0]);
		Material m = root.GetChild(0).renderer.materials[0];
		Assert.Equal(3020, m.renderQueue);
		Assert.Equal(new Vector3(1, 2, 3), root.GetChild(1).localPosition);
		Assert.True((new Vector3(10, 20, 0) - root.GetChild(1).localEulerAngles).magnitude < 1e-3f);
		Assert.False(root.GetChild(2).gameObject.activeSelf);
		// The CAM chunk's position (1, 2, 3) comes out with y negated.
		Assert.Equal(new Vector3(1, -2, 3), SceneCamera.s_position);
		Assert.NotNull(Camera.main.GetComponent<Sepia>());
		Host.Frames(4);
		Assert.Equal(0.5f, m.color.r);
		Assert.Equal(128 / 255f, m.color.a, 4);
		Assert.Single(Array.FindAll(TestUtil.CoreLog().Split('\n'), l => l == "input: 1 0"));
		Host.Frames(1);
		// The last frame loads t/none, which has no file; the root is left without children and
		// the sepia effect is gone.
		Assert.Equal(0, Root().transform.childCount);
		Assert.Null(Camera.main.GetComponent<Sepia>());
	}

	[Fact]
	public void ScanWritesMapsWithTransparentQueues()
	{
		string dir = TempDir(), cwd = Environment.CurrentDirectory;
		Host.Reset();
		Host.ResourceFolders.Add(dir);
		Map(dir, "c/ca/in/ca2b1", new[] { C("MAT ", 1f, 1f, 1f, 1f, 3000, "lo", ""), C("MAT ", 1f, 1f, 1f, 1f, 3020, "hi", ""),
			C("MAT ", 1f, 1f, 1f, 1f, 2000, "op", ""), Obj(0, 0), Obj(0, 1), Obj(0, 2) });
		Map(dir, "z/za/out/zaout", new[] { C("MAT ", 1f, 1f, 1f, 1f, 3011, "mid", ""), Obj(0, 0) });
		Map(dir, "c/ca/in/ca2b2", new[] { C("MAT ", 1f, 1f, 1f, 1f, 2999, "op", ""), Obj(0, 0) });
		try {
			Environment.CurrentDirectory = dir;
			Scenes.Build("scan");
			Host.Frames(576 * 4 + 2);
		} finally {
			Environment.CurrentDirectory = cwd;
		}
		// Only materials with a queue of 3000 or more appear, as queue and name; ca2b2, whose one
		// material is at 2999, gets no line.
		Assert.Equal(new[] { "ca2b1\t1\t\t1\t3000 lo \t3020 hi ", "zaout\t\t1\t\t3011 mid " }, File.ReadAllLines(dir + "/mapPriorty.txt"));
	}

	// Chunk layout: y negated, unknown chunks skipped, strings in turn, 5-bit colours, textures (a missing one blank), submeshes.
	[Fact]
	public void ChunkLayoutReadsIntoTheMap()
	{
		string dir = TempDir();
		Host.Reset();
		Host.ResourceFolders.Add(dir);
		byte[] png = new byte[24];
		// A PNG stores width and height big-endian at bytes 16-19 and 20-23, so these bytes give a
		// 2 by 2 header.
		png[19] = png[23] = 2;
		File.WriteAllBytes(dir + "/tx.png", png);
		// XTRA is not a known chunk and is skipped by its size; ETC 0x80402010 is read low byte
		// first, as red 16, green 32, blue 64 and alpha 128.
		Map(dir, "m", new[] { C("XTRA", 5), C("ETC ", 0x80402010u, 0), C("MAT ", 0.5f, 1f, 1f, 1f, 2000, "a", "tx"),
			C("MAT ", 1f, 1f, 1f, 1f, 2000, "b", "none"),
			C("OBJ ", 1f, 2f, 3f, 0f, 90f, 0f, 2f, 2f, 2f, 1, 4f, 5f, 6f, 0.25f, 0.75f, 0f, 0f, 1f, 31 | 16 << 15,
				2, 1, 0, 0, 3, 0, 0, 0) });
		FldObject fld = new FldObject();
		fld.Load("map/m");
		Assert.Equal(new Color(16 / 255f, 32 / 255f, 64 / 255f, 128 / 255f), fld.GetMapEtc().bg_color);
		Transform t = fld.m_map_objs[0].model;
		Assert.Equal(new Vector3(1, -2, 3), t.localPosition);
		Assert.Equal(90f, t.localEulerAngles.y, 3);
		Assert.Equal(Vector3.one * 2, t.localScale);
		Mesh mesh = t.GetComponent<MeshFilter>().mesh;
		Assert.Equal(new Vector3(4, 5, 6), mesh.vertices[0]);
		Assert.Equal(new Vector2(0.25f, 0.75f), mesh.uv[0]);
		Assert.Equal(new Vector3(0, 0, 1), mesh.normals[0]);
		Assert.Equal(new Color(1, 0, 0, 16 / 31f), mesh.colors[0]);
		Assert.Equal(new[] { 0, 0, 0 }, mesh.GetTriangles(1));
		Material[] mats = t.renderer.materials;
		// Materials follow the submesh entries, so b comes before a.
		Assert.Equal(new[] { "b (Instance)", "a (Instance)" }, Array.ConvertAll(mats, x => x.name));
		// The missing texture none gives a blank 1 pixel wide, and tx.png gives its header width
		// of 2.
		Assert.Equal(1, mats[0].mainTexture.width);
		Assert.Equal(2, mats[1].mainTexture.width);
		fld.Term();
		// A map with no file loads as no objects and a black background.
		fld.Load("map/none");
		Assert.Empty(fld.m_map_objs);
		Assert.Equal(Color.black, fld.GetMapEtc().bg_color);
	}

	// A run of 2 or more ends after its plays at the end placement; 1 loops and never ends; 0 stops.
	[Fact]
	public void CommonAnimationEndsAfterItsPlays()
	{
		string dir = TempDir();
		Host.Reset();
		Host.ResourceFolders.Add(dir);
		// The ANIM chunk's end placement puts object 0 at map y 4, which shows as local y -4.
		Map(dir, "m", new[] { Obj(0, -1), C("ANIM", 0, 2, 0, 0f, 4f, 0f, 0f, 0f, 0f) });
		FldObject fld = new FldObject();
		fld.Load("map/m");
		fld.SetCommonAnimation(0, 2);
		// With 2 plays, the end is not yet reported after three updates but is after the fourth.
		for (int i = 0; i < 3; i++) fld.Update();
		Assert.Equal(0, fld.IsCommonAnimationEnd(0));
		fld.Update();
		Assert.NotEqual(0, fld.IsCommonAnimationEnd(0));
		Assert.Equal(new Vector3(0, -4, 0), fld.m_map_objs[0].model.localPosition);
		fld.SetCommonAnimation(0, 1);
		for (int i = 0; i < 9; i++) fld.Update();
		Assert.Equal(0, fld.IsCommonAnimationEnd(0));
		fld.SetCommonAnimation(0, 0);
		Assert.NotEqual(0, fld.IsCommonAnimationEnd(0));
	}
}
