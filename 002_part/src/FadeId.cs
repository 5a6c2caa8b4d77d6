/// <summary>
/// The two fade layers: TERRAIN behind (Fade.bgLayerNo, the default target) and MENU in front.
/// </summary>
public enum FadeId
{
	TERRAIN = 0,
	MENU = 1,
}
