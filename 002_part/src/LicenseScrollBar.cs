using UnityEngine;

/// <summary>
/// Scroll bar of the licence screen. A drag up or down on the screen scrolls the licence text
/// (m_target) over m_textH from its start height m_textS, and the knob moves down its bar as far.
/// </summary>
public class LicenseScrollBar : MenuParts {

	public Transform	m_target;
	/// <summary>The text's height (world z) when not scrolled.</summary>
	public float		m_textS;
	/// <summary>How far the text scrolls.</summary>
	public float		m_textH;

	float	m_bar;
	float	m_scroll;
	Vector3	m_top;

	/// <summary>
	/// Makes the knob; the bar is as long as the licence window, whose height goes with ratio.
	/// </summary>
	public static LicenseScrollBar Create (float ratio) {
		LicenseScrollBar bar = MenuParts.Create<LicenseScrollBar>(0, false);
		bar.m_bar = 560 * ratio;
		bar.AddSquare(Vector3.zero, 0, true, 6, 40);
		return bar;
	}

	void Start () {
		m_top = transform.localPosition;
	}

	void Update () {
		if(Input.touchCount == 0 || m_textH <= 0) {
			return;
		}
		Touch touch = Input.GetTouch(0);
		if(touch.phase != TouchPhase.Moved) {
			return;
		}
		// The text follows the finger: a drag up shows lines further down.
		m_scroll = Mathf.Clamp(m_scroll + touch.deltaPosition.y * TouchPad.SCREEN_WIDTH_SIZE / Screen.width, 0, m_textH);
		Vector3 pos = m_target.position;
		pos.z = m_textS + m_scroll;
		m_target.position = pos;
		transform.localPosition = m_top - new Vector3(0, 0, m_bar * m_scroll / m_textH);
	}
}
