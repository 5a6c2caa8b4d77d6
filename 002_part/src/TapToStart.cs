using UnityEngine;

/// <summary>
/// "Tap to start" prompt of the title screen. It blinks: shown for 40 frames, hidden for 20.
/// </summary>
public class TapToStart : MenuParts {

	int m_count;

	public static TapToStart Create () {
		TapToStart tap = MenuParts.Create<TapToStart>(4, false);
		tap.AddIcon(4, 0, 4, 0, 0, true, 1);
		tap.Build(4, 1, 0, 4, 120);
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
