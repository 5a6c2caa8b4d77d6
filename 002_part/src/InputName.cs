using UnityEngine;

/// <summary>
/// Keyboard of the name-entry screen (Make_StartNameEntry). Its keys are buttons of the port:
/// a touched key sends its character code as its button id, and the DEL key sends 8 (backspace).
/// The core keeps the name and shows it back through the screen's item parameters.
/// </summary>
public class InputName : MonoBehaviour {

	const string KEYS = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789-.'!?";
	const int COLUMNS = 12;
	const short KEY_DELETE = 8;

	/// <summary>
	/// The name-entry port that the keys belong to; set before Setup.
	/// </summary>
	public MenuPortItem m_port;

	/// <summary>
	/// Builds the keys under this object, below the gender buttons, and puts this object on the
	/// unload list so that it goes with the screen.
	/// </summary>
	public void Setup (UnityOBJList uol) {
		name = "InputName";
		uol.Add(gameObject);
		for(int i = 0;i <= KEYS.Length;++i) {
			bool del = i == KEYS.Length;
			MenuParts key = MenuParts.CreateButton(34, 18, del ? KEY_DELETE : (short)KEYS[i], 0);
			key.Build(4, 6, 18.75f + 37.5f * (i % COLUMNS), 4, 180 - 22 * (i / COLUMNS));
			key.AddTextMesh(new Vector3(0, 4, 0), MenuPortItemTable.TEXT_SIZE2, TextAlignment.Center, TextAnchor.MiddleCenter).GetComponent<TextMesh>().text = del ? "DEL" : KEYS.Substring(i, 1);
			key.transform.parent = transform;
			m_port.AddParts(key);
		}
	}
}
