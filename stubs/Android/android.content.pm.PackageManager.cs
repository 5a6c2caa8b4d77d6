// Stand-in for Android's package manager: the installed packages are the setting "packages" (names separated by commas).
using System;

namespace android.content.pm
{
	public class PackageManager
	{
		public java.util.ArrayList getInstalledApplications(int flags)
		{
			var list = new java.util.ArrayList();
			foreach (string name in UnityEngine.Host.Setting("packages", "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)) {
				list.Add(new ApplicationInfo { packageName = name });
			}
			return list;
		}
	}
}
