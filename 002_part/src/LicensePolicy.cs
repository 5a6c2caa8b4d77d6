using UnityEngine;

/// <summary>
/// Privacy-policy button of the licence screen (Make_License), labelled with the policy's name
/// in the player's language. Like every menu button it sends its id (0) to the port, and the
/// core shows the policy.
/// </summary>
public static class LicensePolicy {

	public static void Create (MenuPortItem item, string label) {
		MenuParts button = MenuParts.CreateButton(136, 20, 0, 0);
		button.ChangeParts(3, false);
		button.Build(4, 6, 320, 4, 34);
		button.AddTextMesh(new Vector3(0, 4, 0), MenuPortItemTable.TEXT_SIZE2, TextAlignment.Center, TextAnchor.MiddleCenter).GetComponent<TextMesh>().text = label;
		item.AddParts(button);
	}
}
