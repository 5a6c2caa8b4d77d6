// Stand-in for Unity 4's Animation.
namespace UnityEngine
{
	public class Animation : Behaviour
	{
	}
}
