using UnityEngine;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// A map: its objects, materials, animations, cameras and settings, loaded from a chunk file
/// (Resources TextAsset "map/...", read with ChunkFile). Several instances may live at once.
///
/// Map file: chunks of u32 id (4 characters, first in the low byte) + u32 size + body, ending
/// with a u32 id 0. Little-endian; f = float, u = u32, fx = fx32 (int/4096), pos = 3f with y
/// negated, rot = 3f degrees, RGBA8 = u32 with R in the low byte, str = bytes ending in 0.
/// Unknown chunks are skipped. Objects, materials, animations and cameras are numbered in
/// the order of their chunks.
///   "ETC " RGBA8 back colour, u sepia (non-zero: the map's sepia step turns the effect on)
///   "MAT " 4f colour, u render queue, str name, str texture (a Resources path; missing = blank)
///   "OBJ " pos, rot, 3f scale, u vertex count, per vertex 3f position, 2f uv, 3f normal,
///          u colour (5 bits each R,G,B,A from the low bit), u submesh count, per submesh
///          u material, u index count, u indices
///   "ANIM" u kind (0 common, 1 event), u frames, u object, pos, rot: moves an earlier object
///          from its placement to this one over the frames
///   "CAM " pos position, pos target, fx sin, fx cos of the field of view
///   "FIX " u code, u material, u render queue: FixProblems(code) sets that queue
/// </summary>
public class FldObject
{
	public class MapEtc
	{
		public Color bg_color = Color.black;
		public int sepia;
	}

	public class MapObj
	{
		public Transform model;
		public Material[] m_mats;
		public int[] m_matNo;
		public float m_alpha = 1;
		public float m_alphaTo;
		public int m_alphaFrames;
	}

	class Anim
	{
		public int obj, frames, frame, left;
		public Vector3 pos0, rot0, pos, rot;
	}

	class Cam
	{
		public Vector3 pos, target;
		public float sin, cos;
	}

	public List<MapObj> m_map_objs = new List<MapObj>();
	MapEtc m_etc = new MapEtc();
	List<Material> m_mats = new List<Material>();
	List<Anim> m_common = new List<Anim>();
	List<Anim> m_event = new List<Anim>();
	List<Cam> m_cams = new List<Cam>();
	List<int[]> m_fix = new List<int[]>();
	Color m_rate = Color.white;
	Transform m_root;

	public void Load(string path)
	{
		m_root = new GameObject("fld_root").transform;
		TextAsset ta = Resources.Load(path, typeof(TextAsset)) as TextAsset;
		if (ta == null) {
			Debug.Log("FldObject.Load: no map " + path);
			return;
		}
		ChunkFile f = new ChunkFile(new MemoryStream(ta.bytes));
		while (f.nextChunk()) {
			switch (f.getIDString()) {
			case "ETC ":
				m_etc.bg_color = f.readColor();
				m_etc.sepia = f.ReadInt32();
				break;
			case "MAT ":
				Material m = new Material(Shader.Find("Custom/Map"));
				m.color = f.readColorf();
				m.renderQueue = f.ReadInt32();
				m.name = f.getString(-1);
				f.skip(m.name.Length + 1);
				string tex = f.getString(-1);
				m.mainTexture = Resources.Load(tex, typeof(Texture2D)) as Texture2D ?? new Texture2D(1, 1);
				m_mats.Add(m);
				break;
			case "OBJ ":
				m_map_objs.Add(ReadObj(f));
				break;
			case "ANIM":
				Anim a = new Anim();
				List<Anim> list = f.ReadInt32() == 0 ? m_common : m_event;
				a.frames = f.ReadInt32();
				a.obj = f.ReadInt32();
				a.pos = f.readPosition();
				a.rot = f.readRotation();
				a.pos0 = m_map_objs[a.obj].model.localPosition;
				a.rot0 = m_map_objs[a.obj].model.localEulerAngles;
				list.Add(a);
				break;
			case "CAM ":
				Cam c = new Cam();
				c.pos = f.readPosition();
				c.target = f.readPosition();
				c.sin = f.readFX32();
				c.cos = f.readFX32();
				m_cams.Add(c);
				break;
			case "FIX ":
				m_fix.Add(new int[] { f.ReadInt32(), f.ReadInt32(), f.ReadInt32() });
				break;
			}
		}
	}

	MapObj ReadObj(ChunkFile f)
	{
		MapObj o = new MapObj();
		GameObject go = new GameObject("obj" + m_map_objs.Count);
		o.model = go.transform;
		o.model.parent = m_root;
		o.model.localPosition = f.readPosition();
		o.model.localEulerAngles = f.readRotation();
		o.model.localScale = f.readVector3();

		int n = f.ReadInt32();
		Vector3[] vtx = new Vector3[n];
		Vector2[] uv = new Vector2[n];
		Vector3[] nrm = new Vector3[n];
		Color[] col = new Color[n];
		for (int i = 0; i < n; i++) {
			vtx[i] = f.readG3Vertex();
			uv[i] = f.readG3UV();
			nrm[i] = f.readG3Normal();
			col[i] = f.readG3Color();
		}
		Mesh mesh = go.AddComponent<MeshFilter>().mesh;
		mesh.vertices = vtx;
		mesh.uv = uv;
		mesh.normals = nrm;
		mesh.colors = col;
		n = f.ReadInt32();
		mesh.subMeshCount = n;
		Material[] mats = new Material[n];
		o.m_matNo = new int[n];
		for (int i = 0; i < n; i++) {
			o.m_matNo[i] = f.ReadInt32();
			mats[i] = m_mats[o.m_matNo[i]];
			int[] idx = new int[f.ReadInt32()];
			for (int k = 0; k < idx.Length; k++) {
				idx[k] = f.ReadInt32();
			}
			mesh.SetTriangles(idx, i);
		}
		// The renderer's own instances, so that each object fades and tints on its own.
		MeshRenderer r = go.AddComponent<MeshRenderer>();
		r.sharedMaterials = mats;
		o.m_mats = r.materials;
		return o;
	}

	public void Term()
	{
		if (m_root != null) {
			Object.Destroy(m_root.gameObject);
		}
		m_root = null;
		m_map_objs.Clear();
		m_mats.Clear();
		m_common.Clear();
		m_event.Clear();
		m_cams.Clear();
		m_fix.Clear();
		m_etc = new MapEtc();
		m_rate = Color.white;
	}

	/// <summary>
	/// One frame: the animations step, and object alpha fades move toward their target.
	/// </summary>
	public void Update()
	{
		foreach (Anim a in m_common) Step(a);
		foreach (Anim a in m_event) Step(a);
		foreach (MapObj o in m_map_objs) {
			if (o.m_alphaFrames > 0) {
				o.m_alpha += (o.m_alphaTo - o.m_alpha) / o.m_alphaFrames--;
				ApplyColor(o);
			}
		}
	}

	// left: -1 loops, 0 stopped or ended, n plays to go.
	void Step(Anim a)
	{
		if (a.left == 0) return;
		float r = (float)++a.frame / a.frames;
		Transform t = m_map_objs[a.obj].model;
		t.localPosition = a.pos0 + (a.pos - a.pos0) * r;
		t.localEulerAngles = a.rot0 + (a.rot - a.rot0) * r;
		if (a.frame == a.frames) {
			a.frame = 0;
			if (a.left > 0) a.left--;
		}
	}

	void ApplyColor(MapObj o)
	{
		for (int i = 0; i < o.m_mats.Length; i++) {
			Color c = m_mats[o.m_matNo[i]].color;
			o.m_mats[i].color = new Color(c.r * m_rate.r, c.g * m_rate.g, c.b * m_rate.b, c.a * o.m_alpha);
		}
	}

	public void SetDispScale(float x, float y, float z)
	{
		m_root.localScale = new Vector3(x, y, z);
	}

	public MapEtc GetMapEtc()
	{
		return m_etc;
	}

	/// <summary>
	/// Applies the map's FIX entries of this code: their material gets the given render queue.
	/// </summary>
	public void FixProblems(int code)
	{
		foreach (int[] fix in m_fix) {
			if (fix[0] != code) continue;
			foreach (MapObj o in m_map_objs) {
				for (int i = 0; i < o.m_mats.Length; i++) {
					if (o.m_matNo[i] == fix[1]) o.m_mats[i].renderQueue = fix[2];
				}
			}
		}
	}

	/// <summary>
	/// num 0 stops common animation id, 1 loops it, 2 or more plays it num times and then it
	/// has ended.
	/// </summary>
	public void SetCommonAnimation(int id, int num)
	{
		m_common[id].frame = 0;
		m_common[id].left = num == 1 ? -1 : num;
	}

	public int IsCommonAnimationEnd(int id)
	{
		return m_common[id].left == 0 ? 1 : 0;
	}

	/// <summary>
	/// Plays event animation no once.
	/// </summary>
	public void SetEventAnimation(int no)
	{
		m_event[no].frame = 0;
		m_event[no].left = 1;
	}

	public int GetEventAnimationNum()
	{
		return m_event.Count;
	}

	/// <summary>
	/// Puts the scene camera at the map's camera no (it shows from the next camera update).
	/// </summary>
	public void SetCameraNo(int no, int frame)
	{
		SceneCamera.SetPosition(m_cams[no].pos);
		SceneCamera.SetTarget(m_cams[no].target);
		SceneCamera.SetFOV(m_cams[no].sin, m_cams[no].cos);
	}

	/// <summary>
	/// Fades the object's alpha to alpha/255 over frames (at once if frames is 0).
	/// </summary>
	public void SetMapObjAlpha(int obj, int alpha, int frames)
	{
		MapObj o = m_map_objs[obj];
		o.m_alphaTo = alpha / 255f;
		o.m_alphaFrames = frames;
		if (frames <= 0) {
			o.m_alpha = o.m_alphaTo;
			ApplyColor(o);
		}
	}

	public void SetMapObjPos(int obj, Vector3 pos)
	{
		m_map_objs[obj].model.localPosition = pos;
	}

	public void SetMapObjRot(int obj, Vector3 rot)
	{
		m_map_objs[obj].model.localEulerAngles = rot;
	}

	public void SetMapObjOnOff(int obj, int on)
	{
		m_map_objs[obj].model.gameObject.SetActive(on != 0);
	}

	/// <summary>
	/// The map's sepia step: a map whose settings ask for sepia turns the effect on, any other
	/// turns it off.
	/// </summary>
	public void calculateExecSepia()
	{
		if (m_etc.sepia != 0) {
			Sepia.Setup();
		} else {
			Sepia.Release();
		}
	}

	/// <summary>
	/// Multiplies every material's own colour by color (the map's colour rate).
	/// </summary>
	public void SetMaterialColor(Color color)
	{
		m_rate = color;
		foreach (MapObj o in m_map_objs) ApplyColor(o);
	}

	public void SetRootVisible(bool visible)
	{
		// The world field loads no map, so there is no root to show or hide.
		if (m_root != null) {
			m_root.gameObject.SetActive(visible);
		}
	}
}
