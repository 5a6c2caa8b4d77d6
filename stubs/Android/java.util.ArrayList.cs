// Stand-in for java.util.ArrayList: the list that the package manager answers with.
namespace java.util
{
	public class ArrayList : System.Collections.Generic.List<object>
	{
		public int size() { return Count; }
		public object get(int index) { return this[index]; }
	}
}
