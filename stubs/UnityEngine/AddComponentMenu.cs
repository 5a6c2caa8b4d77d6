// Stand-in for Unity 4's AddComponentMenu attribute: the editor's menu path, nothing at run time.
namespace UnityEngine
{
	public sealed class AddComponentMenu : System.Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
