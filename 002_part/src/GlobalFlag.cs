/// <summary>
/// Bits of Global.Flag used without a cast.
/// </summary>
public static class GlobalFlag
{
	/// <summary>Set by Cleaner while a scene changes; TouchPad locks and holds its set-up meanwhile.</summary>
	public const int SceneChanging = 0x10000;
}
