// Stand-in for the store's expansion-file downloader: the folder of the setting "obb" is the SD card, "obbsrc" the file on the server.
using System.IO;
using System.Threading.Tasks;
using UnityEngine;

namespace com.evvator.obbdownloadplugin
{
	public static class DownloadPlugin
	{
		static Task l_service;

		static string Card { get { return Host.Setting("obb", ""); } }

		/// <summary>Starts the downloader service, which copies the server's file into place.</summary>
		public static void requestDownload()
		{
			string src = Host.Setting("obbsrc", ""), dst = getExpansionFilePath();
			l_service = Task.Run(() => File.Copy(src, dst, true));
		}

		public static string getExpansionFilePath() { return Path.Combine(Card, "main.obb"); }

		/// <summary>The size the expansion file has on the server.</summary>
		public static long getExpansionFileSize(int id) { return new FileInfo(Host.Setting("obbsrc", "")).Length; }

		public static bool deleteExpansionFile()
		{
			if (!File.Exists(getExpansionFilePath())) return false;
			File.Delete(getExpansionFilePath());
			return true;
		}

		public static bool checkSDCardMount() { return Directory.Exists(Card); }

		/// <summary>Free bytes: the setting "obbfree", else those of the card's drive.</summary>
		public static bool checkSDCardCapacity(int fileSize)
		{
			string free = Host.Setting("obbfree", null);
			return (free != null ? long.Parse(free) : new DriveInfo(Path.GetFullPath(Card)).AvailableFreeSpace) >= fileSize;
		}

		/// <summary>Delivered: the file is in place with the server's size.</summary>
		public static bool expansionFilesDelivered()
		{
			return File.Exists(getExpansionFilePath()) && new FileInfo(getExpansionFilePath()).Length == getExpansionFileSize(0);
		}

		public static bool isServiceRunning() { return l_service != null && !l_service.IsCompleted; }

		/// <summary>Ends the app so that it starts again with the expansion file.</summary>
		public static bool restartActivity()
		{
			Debug.Log("DownloadPlugin.restartActivity");
			Application.Quit();
			return true;
		}
	}
}
