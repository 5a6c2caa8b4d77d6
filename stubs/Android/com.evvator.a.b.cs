// Stand-in for the campaign SDK's server client com.evvator.a.b (class B: see AndroidJavaObject.FindClass): logs each request.
namespace com.evvator.a
{
	public class B
	{
		public B() { Log("new b()"); }
		/// <summary>Asks for the campaign information of the type.</summary>
		public void b(int type) { Log("b(" + type + ")"); }
		/// <summary>Asks for a distribution code.</summary>
		public void c(string uniqueCode) { Log("c(" + uniqueCode + ")"); }
		/// <summary>Verifies a serial code.</summary>
		public void d(string uniqueCode, string serial) { Log("d(" + uniqueCode + ", " + serial + ")"); }

		static void Log(string call) { UnityEngine.Debug.Log("com.evvator.a.b " + call); }
	}
}
