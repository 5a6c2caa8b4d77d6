/*
 * Steps both fade planes on FixedUpdate once they exist.
 */
using UnityEngine;

public class FadeEx : Fade {
	void Update () {}

	void FixedUpdate () {
		if(null != l_fade[(int)(FadeId.MENU)])
		{
			l_fade[(int)(FadeId.TERRAIN)].Update();
			l_fade[(int)(FadeId.MENU)].Update();
		}
	}
}
