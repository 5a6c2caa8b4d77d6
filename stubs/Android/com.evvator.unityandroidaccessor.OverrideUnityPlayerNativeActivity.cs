// Stand-in for the game's Android activity: its package manager, and the load of the assets' file list (logged).
using android.content.pm;

namespace com.evvator.unityandroidaccessor
{
	public class OverrideUnityPlayerNativeActivity
	{
		/// <summary>Gives the native core the list of files in the package's assets.</summary>
		public static void loadFilelistFromAssets() { UnityEngine.Debug.Log("loadFilelistFromAssets"); }

		public PackageManager getPackageManager() { return new PackageManager(); }
	}
}
