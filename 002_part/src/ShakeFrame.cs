using UnityEngine;

/// <summary>
/// Frame of a battle status slot that shakes sideways when the party member is hit.
/// Setting m_shake starts a shake of that many frames; when it runs out the frame is back at
/// rest and m_shakeEndCallback is called once.
/// </summary>
public class ShakeFrame : MenuParts {

	public delegate void ShakeEndCallback();

	/// <summary>
	/// Frames of shaking left. Setting it again during a shake starts the count over.
	/// </summary>
	public int m_shake;

	/// <summary>
	/// Called once at the end of each shake.
	/// </summary>
	public ShakeEndCallback m_shakeEndCallback;

	bool	m_shaking;
	Vector3	m_rest;

	/// <summary>
	/// Gives the frame's texts the colour `code` (an index of s_colorList).
	/// </summary>
	public void SetTextColor(short code) {
		ChangeTextColor(code);
	}

	void Update () {
		internalUpdate();
	}

	protected void internalUpdate () {
		if(m_shake <= 0) {
			return;
		}
		if(!m_shaking) {
			m_shaking = true;
			m_rest = transform.localPosition;
		}
		--m_shake;
		// Two units left and right of the rest position in turn; the last frame puts it back.
		transform.localPosition = m_rest + new Vector3((m_shake == 0) ? 0 : ((m_shake & 1) == 0 ? -2 : 2), 0, 0);
		if(m_shake == 0) {
			m_shaking = false;
			if(m_shakeEndCallback != null) {
				m_shakeEndCallback();
			}
		}
	}
}
