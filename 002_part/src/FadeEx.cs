using UnityEngine;

public class FadeEx : Fade {
	void Update () {}

	void FixedUpdate () {
		// Skips updates until Awake has built both planes.
		if(null != l_fade[1])
		{
			l_fade[0].Update();
			l_fade[1].Update();
		}
	}
}
