// Stand-in for Unity 4's WaitForEndOfFrame: nothing is drawn, so a routine waiting on it resumes in the next frame.
namespace UnityEngine
{
	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}
}
