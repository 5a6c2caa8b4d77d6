// Stand-in for Unity 4's SystemInfo: the GPU name is a host setting.
namespace UnityEngine
{
	public static class SystemInfo
	{
		public static string graphicsDeviceName { get { return Host.Setting("gpu", "Stand-in GPU"); } }
	}
}
