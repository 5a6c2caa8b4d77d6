using UnityEngine;

/// <summary>
/// Cursor under the battle status slot of the member whose turn it is. It blinks: shown for 20
/// frames, hidden for 10.
/// </summary>
public class BattleUpCursor : MenuParts {

	int m_count;

	void Update () {
		++m_count;
		Apply();
	}

	/// <summary>
	/// Starts the blink over, shown at once instead of at the next Update.
	/// </summary>
	public void ForceUpdate () {
		m_count = 0;
		Apply();
	}

	void Apply () {
		bool show = m_count % 30 < 20;
		foreach(Renderer r in GetComponentsInChildren<Renderer>(true)) {
			r.enabled = show;
		}
	}
}
