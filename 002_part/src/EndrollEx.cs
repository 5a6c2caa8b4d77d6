/*
 * Runs the credits scroll on FixedUpdate instead of Update.
 */
using UnityEngine;

public class EndrollEx : Endroll {

	void Update () {}

	void FixedUpdate () {
		internalUpdate();
	}
}
