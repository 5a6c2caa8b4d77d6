// Stand-in for the game's Java yes/no dialog: prints its texts; the answers (1 yes, 2 no) are the setting "dialog", one per dialog (e.g. "2,1").
using UnityEngine;

namespace com.evvator.unityandroidaccessor
{
	public class UnityAndroidDialog
	{
		static int l_shown = int.MaxValue;
		static int l_result;

		public static void ShowDialog(string title, string message, string yes, string no)
		{
			Debug.Log("Dialog: " + title + " / " + message + " [" + yes + "] [" + no + "]");
			l_shown = Time.frameCount;
			l_result = 0;
		}

		/// <summary>0 while the dialog is open; from the frame after it opened, the next answer of the setting (none left: it stays open).</summary>
		public static int m_result
		{
			get {
				string answers = Host.Setting("dialog", "");
				if (l_result == 0 && Time.frameCount > l_shown && answers != "") {
					string[] a = answers.Split(new[] { ',' }, 2);
					l_result = int.Parse(a[0]);
					Host.Settings["dialog"] = a.Length > 1 ? a[1] : "";
				}
				return l_result;
			}
		}
	}
}
