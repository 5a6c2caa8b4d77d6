// The host's scene loader: builds each scene's objects with their inspector values, as Unity would load them.
using System.IO;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Builds the named scene; Application.LoadLevel reaches it through Host.SceneBuilder. The scene
	/// "scan" holds only the map-priority scan (Test), which writes mapPriorty.txt in the current folder.
	/// </summary>
	public static void Build(string name)
	{
		if (name == "boot") BuildBoot();
		if (name == "dq5sp") BuildMain();
		if (name == "scan") new GameObject("Test").AddComponent<Test>();
	}

	/// <summary>
	/// The boot scene: the camera (orthographic, tagged MainCamera) with Boot, whose inspector fields
	/// hold the assets of Assets/Boot. The build copies Assets beside the player (where the engine
	/// also finds Assets/Resources); the engine's loader reads Boot's files from there.
	/// </summary>
	public static void BuildBoot()
	{
		Host.ResourceFolders.Add(Path.Combine(Path.GetDirectoryName(typeof(Scenes).Assembly.Location), "Assets"));
		var cam = new GameObject("Main Camera", typeof(Camera));
		cam.tag = "MainCamera";
		cam.camera.orthographic = true;
		Boot boot = cam.AddComponent<Boot>();
		boot.m_logoTexture = new Texture[] { Resources.Load<Texture2D>("Boot/logo0"), Resources.Load<Texture2D>("Boot/logo1") };
		boot.m_logoShader = Shader.Find("Transparent/Diffuse");
		boot.m_quitmsg = Resources.Load<TextAsset>("Boot/quitmsg");
		boot.m_obbMenuParts = Resources.Load<TextAsset>("Boot/obbparts");
		boot.m_obbFont = new Font[] { new Font { name = "obbfont" } };
		boot.m_obbMat = new Material[] { new Material(Shader.Find("Unlit/Transparent")) { name = "obbparts" } };
		boot.m_obbmsg = Resources.Load<TextAsset>("Boot/obbmsg");
	}

	/// <summary>
	/// The main scene dq5sp: the main camera with MainLoop, and the touch pad's object: the UI camera
	/// (orthographic, 450 units wide, looking down the y axis with z up the screen) with TouchPad and
	/// the pad's parts that its inspector fields point at.
	/// </summary>
	public static void BuildMain()
	{
		var main = new GameObject("Main Camera", typeof(Camera));
		main.tag = "MainCamera";
		main.AddComponent<MainLoop>();

		var pad = new GameObject("TouchPad");
		pad.SetActive(false);
		Camera ui = pad.AddComponent<Camera>();
		ui.orthographic = true;
		ui.orthographicSize = 225.0f / ui.aspect;
		ui.depth = 1;
		ui.clearFlags = CameraClearFlags.Depth;
		pad.transform.position = new Vector3(0, 500, 0);
		pad.transform.rotation = Quaternion.Euler(90, 0, 0);
		TouchPad tp = pad.AddComponent<TouchPad>();
		tp.m_siColDebug = Part("ColDebug", pad.transform, typeof(BoxCollider)).collider;
		// The debug collision view's touch area: the screen's top left corner, 60 units square, on the pad's plane.
		tp.m_siColDebug.transform.localPosition = new Vector3(-195, ui.orthographicSize - 30, 500);
		tp.m_siColDebug.transform.localScale = new Vector3(60, 60, 1);
		GameObject move = Part("ColMove", pad.transform, typeof(SphereCollider), typeof(MeshRenderer));
		tp.m_siColMove = move.collider;
		// The move pad's local z points at the camera: its knob rests above it, its arrows turn in the screen plane.
		move.transform.rotation = Quaternion.Euler(270, 0, 0);
		tp.m_siMovePad = Part("MovePad", move.transform).transform;
		tp.m_siMoveCurNormal = Part("CurNormal", tp.m_siMovePad, typeof(MeshRenderer)).renderer;
		tp.m_siMoveCurBS = Part("CurBS", tp.m_siMovePad, typeof(MeshRenderer)).transform;
		tp.m_siMoveCurLight = Part("CurLight", tp.m_siMovePad, typeof(MeshRenderer)).renderer;
		tp.m_siMoveDirs = Part("Dirs", move.transform, typeof(MeshRenderer)).transform;
		tp.m_siMoveDirLight = Part("DirLight", tp.m_siMoveDirs, typeof(MeshRenderer)).renderer;
		tp.m_siMoveDirNormal = Part("DirNormal", tp.m_siMoveDirs, typeof(MeshRenderer)).renderer;
		pad.SetActive(true);
	}

	static GameObject Part(string name, Transform parent, params System.Type[] types)
	{
		var go = new GameObject(name, types);
		go.transform.parent = parent;
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		return go;
	}
}
