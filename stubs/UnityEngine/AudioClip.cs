// Stand-in for Unity 4's AudioClip: a sound asset (NAME.wav under the resource folders); no sound is made.
namespace UnityEngine
{
	public class AudioClip : Object
	{
	}
}
