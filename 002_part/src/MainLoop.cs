using UnityEngine;

/// <summary>
/// Drives scene dq5sp from its main camera: sets the systems up once, then runs one game frame
/// (the native core through NativeManager, then the menu ports) every frame, or every fixed step
/// when Boot chose fixed-update mode.
/// </summary>
public class MainLoop : MonoBehaviour
{
	public static Camera m_camera;

	void Start()
	{
		m_camera = camera;
		// Chara before any chara is made; BillboardObject, SceneCamera and BackColor hang on
		// m_camera, and BackColor must exist before the first map load; Fade's planes hang on the
		// touch pad's camera, which TouchPad's Awake has set by now.
		Chara.SystemInit();
		BillboardObject.SystemInit();
		SceneCamera.SystemInit();
		BackColor.SystemInit();
		Fade.SystemInit();
		// The core first, then the packets it keeps.
		NativeCall.DeviceInit();
		NativeManager.Init();
		MenuPortSystem.Init();
		ParticleSystem.Init();
	}

	void Update()
	{
		if (!Boot.s_useFixedUpdate) {
			Step();
		}
	}

	void FixedUpdate()
	{
		if (Boot.s_useFixedUpdate) {
			Step();
		}
	}

	/// <summary>
	/// One game frame. The back key opens the quit dialog here, in the same step in which TouchPad
	/// reads it (ApplicationQuit then waits for IGNORE_QUIT to clear and locks the pad).
	/// </summary>
	static void Step()
	{
		if (TouchPad.m_bToggleESC) {
			ApplicationQuit.Create();
		}
		NativeManager.Update();
		MenuPortSystem.Update();
	}
}
