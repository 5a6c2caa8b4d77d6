// Stand-in for Unity 4's AndroidJNI: there is no Java VM here, so a thread needs no attaching and a local frame holds nothing.
using System;

namespace UnityEngine
{
	public static class AndroidJNI
	{
		public static int AttachCurrentThread() { return 0; }
		public static int PushLocalFrame(int capacity) { return 0; }
		public static IntPtr PopLocalFrame(IntPtr result) { return result; }
	}
}
