// Stand-in for Unity 4's Random.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random l_rand = new System.Random();

		/// <summary>An int from min up to, not including, max (min when they are equal).</summary>
		public static int Range(int min, int max) => l_rand.Next(min, max);
	}
}
