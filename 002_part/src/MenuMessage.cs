using UnityEngine;

/// <summary>
/// The message window near the bottom of the UI screen, which menus place themselves against:
/// the yes/no menu hangs below it, others stand above it.
/// </summary>
public static class MenuMessage
{
	private const float WINDOW_W = 430.0f;
	private const float WINDOW_H = 88.0f;

	private static MenuParts l_window;

	/// <summary>
	/// The window, built when first asked for (and again after it was destroyed).
	/// </summary>
	public static MenuParts m_window
	{
		get {
			if (l_window == null) {
				l_window = MenuParts.CreateWindow0(WINDOW_W, WINDOW_H);
				l_window.name = "MenuMessage";
				l_window.Build(7, 7, 0.0f, 0.0f, 56.0f);
			}
			return l_window;
		}
	}
}
