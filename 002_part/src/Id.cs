/// <summary>
/// Ids shared by the menus.
/// </summary>
public class Id
{
	/// <summary>
	/// Text colours: indices into MenuParts.s_colorList.
	/// </summary>
	public enum E_COLOR
	{
		white,
		black,
	}
}
