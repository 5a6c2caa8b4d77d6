// Stand-in for Unity's Java player class: the running activity.
using com.evvator.unityandroidaccessor;

namespace com.unity3d.player
{
	public class UnityPlayer
	{
		public static OverrideUnityPlayerNativeActivity currentActivity = new OverrideUnityPlayerNativeActivity();
	}
}
