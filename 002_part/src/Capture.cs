using System.Collections;
using UnityEngine;

/// <summary>
/// Screen effects of the core (cmd_screen_effect): at the end of the frame the picture is captured
/// into a texture, and effect number n plays on it on a full-screen quad in front of the touch
/// pad's camera (shader "Custom/ScreenEffect" + n, driven by the material's alpha from 1 to 0
/// over c_frames frames); then the quad goes.
/// </summary>
public class Capture : MonoBehaviour
{
	const int c_frames = 30;

	int m_no;

	public static void ScreenEffect(int no)
	{
		new GameObject("ScreenEffect").AddComponent<Capture>().m_no = no;
	}

	IEnumerator Start()
	{
		yield return new WaitForEndOfFrame();
		Texture2D tex = new Texture2D(Screen.width, Screen.height);
		tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		tex.Apply();

		// The same -1..1 quad as the fades, 20 units ahead of the touch pad's camera on layer 8.
		transform.parent = TouchPad.m_camera.transform;
		transform.localPosition = Vector3.forward * 20f;
		gameObject.layer = 8;
		Mesh mesh = gameObject.AddComponent<MeshFilter>().mesh;
		mesh.vertices = new Vector3[] { new Vector3(-1, -1, 0), new Vector3(1, -1, 0), new Vector3(1, 1, 0), new Vector3(-1, 1, 0) };
		mesh.uv = new Vector2[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(1, 1), new Vector2(0, 1) };
		mesh.triangles = new int[] { 0, 2, 1, 2, 0, 3 };
		Material mat = new Material(Shader.Find("Custom/ScreenEffect" + m_no));
		mat.mainTexture = tex;
		gameObject.AddComponent<MeshRenderer>().material = mat;

		for (int i = c_frames; i > 0; i--) {
			mat.color = new Color(1, 1, 1, (float)i / c_frames);
			yield return 0;
		}
		Destroy(mat);
		Destroy(tex);
		Destroy(gameObject);
	}
}
