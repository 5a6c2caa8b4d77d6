// Stand-in for Unity 4's Screen: its size is a host setting.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width = 480;
		public static int height = 800;
		public static bool fullScreen;
	}
}
