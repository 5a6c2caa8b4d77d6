// Stand-in for the campaign SDK's launcher com.evvator.a.a (class A: see AndroidJavaObject.FindClass): logs the launch.
namespace com.evvator.a
{
	public static class A
	{
		/// <summary>Starts the SDK with the Unity player.</summary>
		public static void a() { UnityEngine.Debug.Log("com.evvator.a.a.a()"); }
	}
}
