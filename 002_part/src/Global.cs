/// <summary>
/// Game-wide state shared with the native core. Flag goes to the core as m_output[0] before every
/// GameUpdate and comes back as the first int of its reply. The core owns the low bits (the pad
/// locks 0x1/0x2 and the pad switches 0x4-0x80 that TouchPad reads); the bits C# sets lie above
/// them (GlobalFlag, GLOBAL_FLAG, e_FlagBit) and survive only because the core echoes them.
/// </summary>
public static class Global
{
	public static int Flag = 0;

	/// <summary>Bits of Flag for the quit dialog (ApplicationQuit).</summary>
	public static class e_FlagBit
	{
		/// <summary>Locks the touch pad (one of its lock bits 0x30003) while the dialog is open.</summary>
		public const int eFlag_IGNORE_INPUT = 0x20000;
		/// <summary>While set, a requested quit dialog waits.</summary>
		public const int eFlag_IGNORE_QUIT = 0x200000;
	}

	// Camera presets by mode: 0 the normal view, 1 the small battle view, a 4:3 band at the top of
	// the 9:16 screen (0.75 * 0.5625 of its height) with black clear bands around it.
	static SceneCamera.InitParam[] l_camera = new SceneCamera.InitParam[] {
		new SceneCamera.InitParam(15f, 0f, 0f, 0f, SceneCamera.DEFAULT_DISTANCE, 0.25f, 200f, 16f / 256f, true),
		new SceneCamera.InitParam(15f, 0f, 0f, 0f, SceneCamera.DEFAULT_DISTANCE, 0.25f, 200f, 16f / 256f, true, 0.578125f, 0.421875f, 0f, true),
	};

	/// <summary>Applies the camera preset of the mode (0 normal, 1 small battle view).</summary>
	public static void InitCamera(int mode)
	{
		// A band is scaled by the camera's aspect (SetViewAndCenterY), which is the screen's only on the whole screen.
		MainLoop.m_camera.rect = new UnityEngine.Rect(0f, 0f, 1f, 1f);
		l_camera[mode].Apply();
	}
}
