// Stand-in for Unity 4's Time: a fixed step per frame (1/60 s, or 1/targetFrameRate), scaled by timeScale.
namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		public static float maximumDeltaTime = 0.3333333f;
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static int frameCount { get; private set; }

		internal static void Reset()
		{
			timeScale = 1;
			fixedDeltaTime = 0.02f;
			maximumDeltaTime = 0.3333333f;
			deltaTime = time = 0;
			frameCount = 0;
		}

		internal static void Advance()
		{
			deltaTime = timeScale / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
			time += deltaTime;
			frameCount++;
		}
	}
}
