// Stand-in for Unity 4's Debug: messages go to standard output.
namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { System.Console.WriteLine(message); }
		public static void LogError(object message) { System.Console.WriteLine("Error: " + message); }
		/// <summary>An exception with its stack, as Unity logs one that a script throws.</summary>
		public static void LogException(System.Exception exception) { System.Console.WriteLine("Exception: " + exception); }
	}
}
