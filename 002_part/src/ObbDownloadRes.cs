using UnityEngine;
using System.Collections;
using System.IO;

/// <summary>
/// The expansion-file download screen: a window with a message and, while the file downloads, a
/// progress bar, in front of the boot camera (450 units wide). The menu-parts data is the art of the
/// parts; the placeholder parts (MenuParts) draw without it, so it is only handed in.
/// </summary>
public static class ObbDownloadRes
{
	// Messages of a language line, in this order.
	const int MSG_DOWNLOAD = 0;
	const int MSG_NO_SDCARD = 1;
	const int MSG_NO_SPACE = 2;
	const int MSG_REBOOT = 3;
	const float BAR_W = 300.0f;

	static Font[] l_fonts;
	static Material[] l_mats;
	static string[] l_msg;

	/// <summary>
	/// Takes the screen's fonts (the text's is the first), materials (the window's is the first)
	/// and messages: a line per language in GetLangages.Lang order, its messages tab-separated.
	/// </summary>
	public static void SystemInit(byte[] menuParts, Font[] fonts, Material[] mats, string msg)
	{
		l_fonts = fonts;
		l_mats = mats;
		l_msg = msg.Split('\n')[GetLangages.m_langagesNumber].TrimEnd('\r').Split('\t');
	}

	/// <summary>
	/// Delivered files restart the app at once. Otherwise, with an SD card that has room for the file,
	/// requests the download, shows its progress while the service runs, then restarts the app. A
	/// missing card or too little room leaves its message on the screen, and the flow ends.
	/// </summary>
	public static IEnumerator DLFlow()
	{
		MenuParts win = MenuParts.CreateWindow0(400.0f, 150.0f);
		win.renderer.sharedMaterial = l_mats[0];
		win.transform.parent = Camera.main.transform;
		win.transform.localPosition = new Vector3(0.0f, 0.0f, 150.0f);
		// The parts' y (toward their camera) faces the boot camera, their z is up.
		win.transform.localRotation = Quaternion.Euler(-90.0f, 0.0f, 0.0f);
		TextMesh text = win.AddTextMesh(new Vector3(0.0f, 1.0f, 30.0f), 16.0f, TextAlignment.Center, TextAnchor.MiddleCenter).GetComponent<TextMesh>();
		text.font = l_fonts[0];

		if (!ExpansionDownloader.ExpansionFilesDelivered())
		{
			long size = ExpansionDownloader.GetExpansionFileSize(0);
			if (!ExpansionDownloader.CheckSDCardMount())
			{
				text.text = l_msg[MSG_NO_SDCARD];
				yield break;
			}
			if (!ExpansionDownloader.CheckSDCardCapacity((int)size))
			{
				text.text = l_msg[MSG_NO_SPACE];
				yield break;
			}
			MenuParts.IBar bar = win.AddBar(0, 0, -1, -BAR_W * 0.5f, 1.0f, -30.0f, BAR_W, 12.0f);
			ExpansionDownloader.RequestDownload();
			// An unknown size (0) shows no progress.
			long whole = size > 0 ? size : long.MaxValue;
			// Progress is the part of the file already on the card; the last turn shows where the service stopped.
			for (bool running = true; running; )
			{
				running = ExpansionDownloader.IsServiceRunning();
				string path = ExpansionDownloader.GetExpansionFilePath();
				long done = File.Exists(path) ? new FileInfo(path).Length : 0;
				bar.Change((int)(BAR_W * done / whole));
				text.text = l_msg[MSG_DOWNLOAD] + " " + (done * 100 / whole) + "%";
				yield return 0;
			}
		}
		text.text = l_msg[MSG_REBOOT];
		yield return 0;
		ExpansionDownloader.Reboot();
	}
}
