// Stand-in for Unity 4's Behaviour: a component that can be switched off.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		public bool enabled = true;
	}
}
