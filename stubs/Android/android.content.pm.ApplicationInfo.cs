// Stand-in for Android's ApplicationInfo: an installed package.
namespace android.content.pm
{
	public class ApplicationInfo
	{
		public string packageName;
	}
}
