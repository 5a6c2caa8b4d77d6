using UnityEngine;

/// <summary>
/// The nine anchors of a rectangle, numbered 0 top-left, 1 top, 2 top-right, 3 left, 4 centre ...
/// 8 bottom-right, on the 450-wide UI screen that TouchPad's ortho camera shows from above
/// (x right, z up, y toward the camera).
/// </summary>
public static class eIndent
{
	private static Vector3 l_center;
	private static float l_height = 675.0f;

	/// <summary>
	/// Takes the screen's centre and height from TouchPad's camera.
	/// </summary>
	public static void Init()
	{
		l_center = TouchPad.m_camera.transform.position;
		l_height = TouchPad.SCREEN_WIDTH_SIZE / TouchPad.m_camera.aspect;
	}

	/// <summary>
	/// Offset of anchor indent from the centre of a w x h rectangle.
	/// </summary>
	public static Vector3 Anchor(int indent, float w, float h)
	{
		return new Vector3((indent % 3 - 1) * w * 0.5f, 0.0f, (1 - indent / 3) * h * 0.5f);
	}

	/// <summary>
	/// World position (x, y, z) from the screen's anchor indent; y is kept as the depth.
	/// </summary>
	public static Vector3 CalcScreenPosition(int indent, float x, float y, float z)
	{
		Vector3 a = Anchor(indent, TouchPad.SCREEN_WIDTH_SIZE, l_height);
		return new Vector3(l_center.x + a.x + x, y, l_center.z + a.z + z);
	}

	/// <summary>
	/// Position (x, y, z) from anchor indent of the object's part, in the object's own space
	/// (whose origin is the part's anchor m_align).
	/// </summary>
	public static Vector3 CalcLocalPosition(GameObject go, int indent, float x, float y, float z)
	{
		MenuParts mp = go.GetComponent<MenuParts>();
		Vector2 size = (mp != null) ? mp.m_size : Vector2.zero;
		return Anchor(indent, size.x, size.y) - Anchor((mp != null) ? mp.m_align : MenuParts.ALIGNMENT_MODE_CENTER, size.x, size.y) + new Vector3(x, y, z);
	}

	public static Vector3 CalcPosition(GameObject go, int indent, float x, float y, float z)
	{
		return go.transform.TransformPoint(CalcLocalPosition(go, indent, x, y, z));
	}
}
