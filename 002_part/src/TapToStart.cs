using UnityEngine;

/// <summary>
/// "Tap to start" prompt of the title screen. It blinks: shown for 40 frames, hidden for 20.
/// </summary>
public class TapToStart : MenuParts {

	int m_count;

	public static TapToStart Create () {
		TapToStart tap = MenuParts.Create<TapToStart>(0, false);
		tap.AddIcon(Vector3.zero, 0, false, 10, 1.5f);
		tap.Build(ALIGNMENT_MODE_CENTER, POSITION_BASE_MODE_NAPE, 0, 4, 120);
		return tap;
	}

	/// <summary>
	/// Starts the blink over, shown.
	/// </summary>
	public void CountReset () {
		m_count = 0;
	}

	void Update () {
		bool show = m_count++ % 60 < 40;
		foreach(Renderer r in GetComponentsInChildren<Renderer>(true)) {
			r.enabled = show;
		}
	}
}
