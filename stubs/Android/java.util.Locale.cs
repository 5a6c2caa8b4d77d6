// Stand-in for java.util.Locale: the device's locale is the setting "locale" (e.g. ko_KR).
namespace java.util
{
	public class Locale
	{
		string m_name;

		Locale(string name) { m_name = name; }

		public static Locale getDefault() { return new Locale(UnityEngine.Host.Setting("locale", "en_US")); }
		public string toString() { return m_name; }
	}
}
