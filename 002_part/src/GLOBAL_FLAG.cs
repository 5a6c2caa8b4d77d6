/// <summary>
/// Bits of Global.Flag, cast to int where used. Each lies outside the bits TouchPad tests.
/// </summary>
public enum GLOBAL_FLAG
{
	/// <summary>Set while either fade layer counts down.</summary>
	FADE = 0x40000,
	/// <summary>Holds the credits' scrolling.</summary>
	PAUSE = 0x80000,
	/// <summary>Holds the fades' countdown.</summary>
	PAUSE_INTERVAL = 0x100000,
}
