using UnityEngine;

/// <summary>
/// Variant that shakes in FixedUpdate, so a shake lasts the same time whatever the frame rate.
/// </summary>
public class ShakeFrameEx : ShakeFrame {

	/// <summary>
	/// Empty so the base per-frame update is not also run.
	/// </summary>
	void Update () {}

	void FixedUpdate () {
		internalUpdate();
	}
}
