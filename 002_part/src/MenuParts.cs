using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A piece of a menu: a frame, window or button with the icons, texts, squares and bars added to
/// it. Each of them (and a part's own frame or button first) is one entry of m_list, in the order
/// added; item parameters drive the entries by that index. The art is a blank placeholder: a quad
/// of the asked size (frames FRAME_W x FRAME_H), whose set, frame or icon number is kept as its name.
/// Local space: x right, z up, y toward the UI camera; a part's origin is the anchor its Build
/// names (the centre until then): its quad, box and content lie around that point.
/// </summary>
public class MenuParts : MonoBehaviour
{
	/// <summary>
	/// One entry: what an item parameter's int or string does to it.
	/// </summary>
	public class IBase
	{
		public delegate void IntChanger(int value);
		public delegate void StringChanger(string value);

		public IntChanger m_intChanger;
		public StringChanger m_stringChanger;

		public void Change(int value)
		{
			m_intChanger(value);
		}
	}

	/// <summary>
	/// A bar: a value of 0 or more sets its length, -(v+1) sets its red part's length to v.
	/// </summary>
	public class IBar : IBase
	{
	}

	/// <summary>
	/// A button's own entry: its int is the button's colour.
	/// </summary>
	public class IButton : IBase
	{
		public short m_id;
		public bool m_bEnable = true;
	}

	/// <summary>
	/// The part set in use and its material, which the icons added next share.
	/// </summary>
	public class Maker
	{
		public int m_set;
		public Material m_now;

		public Material GetNowMaterial()
		{
			return m_now;
		}
	}

	public delegate bool FuncIsHit(ref Ray ray);

	public const int ALIGNMENT_MODE_CENTER = 4;
	public const int POSITION_BASE_MODE_NAPE = 7;
	public const float BIAS_FONT_SIZE = 1.0f;
	public const float BIAS_FONT_Y = 1.5f;
	private const float ICON_SIZE = 16.0f;
	private const float FRAME_W = 450.0f;
	private const float FRAME_H = 337.5f;
	private const int COLOR_PUSH = 4;

	/// <summary>
	/// Font set of the next text (1, 2 the hero's); AddTextMesh takes it and clears it.
	/// </summary>
	public static int APPLY_HERO;
	public static Color[] s_colorList = new Color[]
	{
		Color.white,
		Color.black,
		new Color(1.0f, 0.3f, 0.3f, 1.0f),
		new Color(1.0f, 1.0f, 0.0f, 1.0f),
		new Color(0.5f, 0.5f, 0.5f, 1.0f),
		new Color(0.3f, 1.0f, 0.3f, 1.0f),
		new Color(1.0f, 0.6f, 0.2f, 1.0f),
		new Color(0.3f, 1.0f, 1.0f, 1.0f),
	};
	public static Shader l_fontShader = Shader.Find("GUI/Text Shader");
	private static Shader l_shader = Shader.Find("Unlit/Transparent");

	public List<IBase> m_list = new List<IBase>();
	public IButton m_button;
	public Maker m_maker = new Maker();
	public FuncIsHit m_isHit;
	public short m_gamepad;
	public bool m_externalToggle;
	public bool m_se = true;
	public UnityOBJList m_uol = new UnityOBJList();
	/// <summary>
	/// Bit i: text i takes the colour of a text colour changer (each text sets its bit when added).
	/// </summary>
	public int m_textColorTargetBits;
	public Vector2 m_size;
	/// <summary>
	/// The anchor of the part's rectangle that is its origin.
	/// </summary>
	public int m_align = ALIGNMENT_MODE_CENTER;
	public bool m_push;
	private int m_color;
	private bool m_buttonTextColor;
	private List<TextMesh> m_texts = new List<TextMesh>();
	// bounds of the content so far (local x, z)
	private Vector2 m_min, m_max;
	private bool m_bounded;

	public MenuParts()
	{
		m_isHit = IsHit;
	}

	public static MenuParts Create(int set, bool b = false)
	{
		return Create<MenuParts>(set, b);
	}

	public static T Create<T>(int set, bool b = false) where T : MenuParts
	{
		T mp = new GameObject(typeof(T).Name).AddComponent<T>();
		mp.ChangeParts(set, b);
		return mp;
	}

	public static MenuParts AttachMenuParts(GameObject go, int indent, float x, float y, float z)
	{
		MenuParts mp = go.AddComponent<MenuParts>();
		mp.Build(indent, indent, x, y, z);
		return mp;
	}

	public static MenuParts CreateBuildDummy(int indent, float x = 0.0f, float y = 0.0f, float z = 0.0f)
	{
		MenuParts mp = Create(0);
		mp.Build(indent, indent, x, y, z);
		return mp;
	}

	public static MenuParts CreateBuildFrameParts(int frame, int indent, float x, float y, float z, bool b1 = false, bool b2 = false)
	{
		return CreateBuildFrameParts<MenuParts>(frame, indent, x, y, z, b1, b2);
	}

	/// <summary>
	/// A frame (none for -1) placed with its anchor indent on the screen's; its entry's int is the frame.
	/// </summary>
	public static T CreateBuildFrameParts<T>(int frame, int indent, float x, float y, float z, bool b1 = false, bool b2 = false) where T : MenuParts
	{
		T mp = Create<T>(0);
		if (frame >= 0) {
			mp.SetQuad(FRAME_W, FRAME_H);
		}
		mp.AddFrame(frame);
		mp.Build(indent, indent, x, y, z);
		return mp;
	}

	/// <summary>
	/// A text alone (entry 0), placed from anchor indent of the screen, in parent's space.
	/// </summary>
	public static MenuParts CreateBuildTextMenu(int indent, float x, float y, float z, Transform parent, float size, TextAlignment alignment, TextAnchor anchor, float lineSpacing = 1.0f)
	{
		MenuParts mp = Create(0);
		mp.Build(indent, indent, x, y, z, parent);
		mp.AddTextMesh(Vector3.zero, size, alignment, anchor, lineSpacing);
		return mp;
	}

	public static MenuParts CreateBuildVariableWindow(int kind, float w, float h, int indent, bool b)
	{
		MenuParts mp = Create(0);
		mp.VariableWindow(kind, w, h, indent);
		mp.AddFrame(kind);
		mp.Build(indent, indent, 0.0f, 0.0f, 0.0f);
		return mp;
	}

	/// <summary>
	/// A w x h button (entry 0) that sends id, with pad key pad.
	/// </summary>
	public static MenuParts CreateButton(float w, float h, short id, short pad = 0)
	{
		MenuParts mp = Create(0);
		mp.SetQuad(w, h);
		mp.SetButton(id, pad);
		return mp;
	}

	/// <summary>
	/// A button (entry 0) the size of icon `icon` of set `set` (entry 1).
	/// </summary>
	public static MenuParts CreateButtonIcon(int set, int icon, float scale, short id, short pad)
	{
		MenuParts mp = CreateButton(ICON_SIZE * scale, ICON_SIZE * scale, id, pad);
		mp.ChangeParts(set, false);
		mp.AddIcon(new Vector3(0.0f, 1.0f, 0.0f), icon, false, scale);
		return mp;
	}

	public static MenuParts CreateFromTexture(string path, bool b = false, float scale = 1.0f)
	{
		Texture2D tex = Resources.Load(path) as Texture2D;
		return CreateFromTextureWindow(tex, tex.width * scale, tex.height * scale);
	}

	/// <summary>
	/// A w x h quad showing tex (entry 0).
	/// </summary>
	public static MenuParts CreateFromTextureWindow(Texture2D tex, float w, float h)
	{
		MenuParts mp = Create(0);
		mp.SetQuad(w, h);
		mp.renderer.sharedMaterial.mainTexture = tex;
		mp.AddFrame(0);
		return mp;
	}

	/// <summary>
	/// A size x size part with its own icon (entry 0).
	/// </summary>
	public static MenuParts CreateIconTexture(int set, float x, float y, float z, float size)
	{
		MenuParts mp = Create(set);
		mp.m_size = new Vector2(size, size);
		mp.AddIcon(new Vector3(x, y, z), 0, false, size / ICON_SIZE);
		return mp;
	}

	public static MenuParts CreateWindow0(float w, float h)
	{
		MenuParts mp = Create(0);
		mp.SetQuad(w, h);
		mp.AddFrame(0);
		return mp;
	}

	public static void SetTextColor(Renderer r, int color)
	{
		r.sharedMaterial.color = s_colorList[color];
	}

	public static void SetTextColor(Renderer r, Id.E_COLOR color)
	{
		SetTextColor(r, (int)color);
	}

	/// <summary>
	/// Makes anchor align of the part its origin (its quad, box and content move around it) and
	/// places that point at pos, in parent's space (the world's without one).
	/// </summary>
	public void Build(int align, Vector3 pos, Transform parent = null)
	{
		Vector3 d = eIndent.Anchor(m_align, m_size.x, m_size.y) - eIndent.Anchor(align, m_size.x, m_size.y);
		m_align = align;
		foreach (Transform t in transform) {
			t.localPosition += d;
		}
		MeshFilter mf = GetComponent<MeshFilter>();
		if (mf != null) {
			Vector3[] v = mf.mesh.vertices;
			for (int i = 0; i < v.Length; i++) {
				v[i] += d;
			}
			mf.mesh.vertices = v;
		}
		if (collider != null) {
			((BoxCollider)collider).center += d;
		}
		m_min += new Vector2(d.x, d.z);
		m_max += new Vector2(d.x, d.z);
		transform.parent = parent;
		transform.localPosition = pos;
	}

	/// <summary>
	/// Builds the part with its anchor align at (x, y, z) from anchor posBase of the screen, put
	/// into parent's space.
	/// </summary>
	public void Build(int align, int posBase, float x, float y, float z, Transform parent = null)
	{
		Vector3 pos = eIndent.CalcScreenPosition(posBase, x, y, z);
		Build(align, (parent == null) ? pos : parent.InverseTransformPoint(pos), parent);
	}

	/// <summary>
	/// Switches to part set `set`: a new material that the part and the icons added next use.
	/// </summary>
	public void ChangeParts(int set, bool b1, bool b2 = false)
	{
		m_maker.m_set = set;
		m_maker.m_now = NewMaterial(l_shader, Color.white);
		m_maker.m_now.name = "parts" + set;
		if (renderer != null) {
			renderer.material = m_maker.m_now;
		}
	}

	/// <summary>
	/// Local position (x, y, z) from anchor indent of the content's bounds.
	/// </summary>
	public Vector3 CalcBoundsPosition(int indent, float x, float y, float z)
	{
		Vector2 c = (m_min + m_max) * 0.5f;
		return new Vector3(c.x, 0.0f, c.y) + eIndent.Anchor(indent, m_max.x - m_min.x, m_max.y - m_min.y) + new Vector3(x, y, z);
	}

	/// <summary>
	/// A text at (x, y, z) from anchor indent of the screen, put into the part's space.
	/// </summary>
	public GameObject AddTextMesh(int indent, float x, float y, float z, float size, TextAlignment alignment, TextAnchor anchor, float lineSpacing = 1.0f)
	{
		return AddTextMesh(transform.InverseTransformPoint(eIndent.CalcScreenPosition(indent, x, y, z)), size, alignment, anchor, lineSpacing);
	}

	/// <summary>
	/// A text at pos; its entry takes a string, or an int shown as a number.
	/// </summary>
	public GameObject AddTextMesh(Vector3 pos, float size, TextAlignment alignment, TextAnchor anchor, float lineSpacing = 1.0f)
	{
		GameObject go = Child("text" + APPLY_HERO, pos);
		APPLY_HERO = 0;
		go.transform.localRotation = Quaternion.Euler(90.0f, 0.0f, 0.0f);
		go.AddComponent<MeshRenderer>().material = NewMaterial(l_fontShader, s_colorList[0]);
		TextMesh tm = go.AddComponent<TextMesh>();
		tm.characterSize = size * BIAS_FONT_SIZE;
		tm.alignment = alignment;
		tm.anchor = anchor;
		tm.lineSpacing = lineSpacing;
		m_textColorTargetBits |= 1 << m_texts.Count;
		m_texts.Add(tm);
		IBase e = new IBase();
		e.m_stringChanger = s => tm.text = s;
		e.m_intChanger = v => tm.text = v.ToString();
		m_list.Add(e);
		return go;
	}

	public void AddIcon(int indent, float x, float y, float z, int icon, bool b, float scale = 1.0f)
	{
		AddIcon(eIndent.CalcLocalPosition(gameObject, indent, x, y, z), icon, b, scale);
	}

	/// <summary>
	/// Icon `icon` of the part set in use at pos, scaled by scale (by scaleY up, if given); its
	/// entry's int is the icon.
	/// </summary>
	public void AddIcon(Vector3 pos, int icon, bool b, float scale = 1.0f, float scaleY = 0.0f)
	{
		GameObject go = Child("icon" + icon, pos);
		Quad(go, ICON_SIZE * scale, ICON_SIZE * ((scaleY == 0.0f) ? scale : scaleY), Vector3.zero, m_maker.m_now);
		IBase e = new IBase();
		e.m_intChanger = v => go.name = "icon" + v;
		m_list.Add(e);
	}

	/// <summary>
	/// count icons first, first + step ... in a row centred on (x, y, z) from anchor indent.
	/// </summary>
	public void AddContiguousIcon(int indent, float x, float y, float z, int first, int count, int step, bool b, float scale)
	{
		for (int i = 0; i < count; i++) {
			AddIcon(indent, x + (i - (count - 1) * 0.5f) * ICON_SIZE * scale, y, z, first + i * step, b, scale);
		}
	}

	/// <summary>
	/// A w x h square of colour `color` at pos; its entry's int is the colour.
	/// </summary>
	public void AddSquare(Vector3 pos, int color, bool b, float w, float h)
	{
		GameObject go = Child("square", pos);
		Material mat = NewMaterial(l_shader, s_colorList[color]);
		Quad(go, w, h, Vector3.zero, mat);
		IBase e = new IBase();
		e.m_intChanger = v => mat.color = s_colorList[v];
		m_list.Add(e);
	}

	/// <summary>
	/// A w x h bar of part `part` from (x, y, z) rightward, with a red part of part `red` behind it
	/// (none for -1).
	/// </summary>
	public IBar AddBar(int kind, int part, int red, float x, float y, float z, float w, float h)
	{
		GameObject bar = Child("bar" + part, new Vector3(x, y, z));
		Quad(bar, w, h, new Vector3(w * 0.5f, 0.0f, 0.0f), m_maker.m_now);
		GameObject back = null;
		if (red >= 0) {
			back = Child("bar" + red, new Vector3(x, y - 0.5f, z));
			Quad(back, w, h, new Vector3(w * 0.5f, 0.0f, 0.0f), m_maker.m_now);
		}
		IBar e = new IBar();
		e.m_intChanger = v => {
			GameObject go = (v >= 0) ? bar : back;
			if (go != null) {
				go.transform.localScale = new Vector3(Mathf.Clamp((v >= 0) ? v : -(v + 1), 0.0f, w) / w, 1.0f, 1.0f);
			}
		};
		m_list.Add(e);
		return e;
	}

	/// <summary>
	/// Icon `icon` of part set `set`, scale w x h of an icon, at (x, y); its entry's int is the icon.
	/// </summary>
	public void AddChangeIconTexture(int set, int icon, int indent, float w, float h, bool b)
	{
		int now = m_maker.m_set;
		ChangeParts(set, false);
		AddIcon(eIndent.CalcLocalPosition(gameObject, indent, 0.0f, 1.0f, 0.0f), icon, b, w / ICON_SIZE, h / ICON_SIZE);
		ChangeParts(now, false);
	}

	/// <summary>
	/// Makes the part a button (its entry next) that sends id, with pad key pad.
	/// </summary>
	public void SetButton(short id, short pad)
	{
		BoxCollider box = gameObject.AddComponent<BoxCollider>();
		box.size = new Vector3(m_size.x, 1.0f, m_size.y);
		box.center = -eIndent.Anchor(m_align, m_size.x, m_size.y);
		m_button = new IButton();
		m_button.m_id = id;
		m_button.m_intChanger = SetButtonColor;
		m_list.Add(m_button);
		m_gamepad = pad;
	}

	/// <summary>
	/// Makes the part a button that takes a touch anywhere no other button takes.
	/// </summary>
	public void SetButtonColliderOut(int id, int pad)
	{
		SetButton((short)id, (short)pad);
		((BoxCollider)collider).size = new Vector3(10000.0f, 1.0f, 10000.0f);
	}

	/// <summary>
	/// The button's texts take its colour too.
	/// </summary>
	public void SetEnableButtonTextColorChange()
	{
		m_buttonTextColor = true;
	}

	/// <summary>
	/// The pushed look: the button goes grey while pushed.
	/// </summary>
	public void SetPush(bool push)
	{
		m_push = push;
		Tint(push ? COLOR_PUSH : m_color);
	}

	/// <summary>
	/// Gives the window the size w x h.
	/// </summary>
	public void VariableWindow(int kind, float w, float h, int indent)
	{
		SetQuad(w, h);
	}

	/// <summary>
	/// The colour-target texts take colour `color`.
	/// </summary>
	public void ChangeTextColor(int color)
	{
		for (int i = 0; i < m_texts.Count; i++) {
			if ((m_textColorTargetBits & (1 << i)) != 0) {
				SetTextColor(m_texts[i].renderer, color);
			}
		}
	}

	private void SetButtonColor(int color)
	{
		m_color = color;
		Tint(color);
		if (m_buttonTextColor) {
			ChangeTextColor(color);
		}
	}

	private void Tint(int color)
	{
		if (renderer != null) {
			renderer.sharedMaterial.color = s_colorList[color];
		}
	}

	private bool IsHit(ref Ray ray)
	{
		RaycastHit hit;
		return collider != null && collider.enabled && m_button.m_bEnable && collider.Raycast(ray, out hit, float.MaxValue);
	}

	private void AddFrame(int frame)
	{
		name = "frame" + frame;
		IBase e = new IBase();
		e.m_intChanger = v => name = "frame" + v;
		m_list.Add(e);
	}

	/// <summary>
	/// The part's own w x h quad, around its origin's anchor.
	/// </summary>
	private void SetQuad(float w, float h)
	{
		m_size = new Vector2(w, h);
		Vector3 c = -eIndent.Anchor(m_align, w, h);
		if (collider != null) {
			((BoxCollider)collider).size = new Vector3(w, 1.0f, h);
			((BoxCollider)collider).center = c;
		}
		Quad(gameObject, w, h, c, m_maker.m_now);
	}

	private GameObject Child(string childName, Vector3 pos)
	{
		GameObject go = new GameObject(childName);
		go.layer = gameObject.layer;
		go.transform.parent = transform;
		go.transform.localPosition = pos;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		return go;
	}

	/// <summary>
	/// Gives go a w x h quad in the x-z plane centred on c, and grows the content's bounds.
	/// </summary>
	private void Quad(GameObject go, float w, float h, Vector3 c, Material mat)
	{
		MeshFilter mf = go.GetComponent<MeshFilter>();
		if (mf == null) {
			mf = go.AddComponent<MeshFilter>();
			go.AddComponent<MeshRenderer>().material = mat;
		}
		Mesh mesh = new Mesh();
		mesh.vertices = new Vector3[]
		{
			c + new Vector3(-w * 0.5f, 0.0f, h * 0.5f),
			c + new Vector3(w * 0.5f, 0.0f, h * 0.5f),
			c + new Vector3(w * 0.5f, 0.0f, -h * 0.5f),
			c + new Vector3(-w * 0.5f, 0.0f, -h * 0.5f),
		};
		mesh.uv = new Vector2[] { new Vector2(0, 1), new Vector2(1, 1), new Vector2(1, 0), new Vector2(0, 0) };
		mesh.triangles = new int[] { 0, 1, 2, 2, 3, 0 };
		mf.mesh = mesh;
		m_uol.Add(mesh);
		Vector3 p = transform.InverseTransformPoint(go.transform.TransformPoint(c));
		Vector2 lo = new Vector2(p.x - w * 0.5f, p.z - h * 0.5f), hi = new Vector2(p.x + w * 0.5f, p.z + h * 0.5f);
		if (!m_bounded) {
			m_min = lo;
			m_max = hi;
			m_bounded = true;
		}
		m_min = new Vector2(Mathf.Min(m_min.x, lo.x), Mathf.Min(m_min.y, lo.y));
		m_max = new Vector2(Mathf.Max(m_max.x, hi.x), Mathf.Max(m_max.y, hi.y));
	}

	private Material NewMaterial(Shader shader, Color color)
	{
		Material mat = new Material(shader);
		mat.color = color;
		m_uol.Add(mat);
		return mat;
	}

	void OnDestroy()
	{
		m_uol.Destroy();
	}
}
