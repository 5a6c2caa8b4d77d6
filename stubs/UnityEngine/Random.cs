// Stand-in for Unity 4's Random.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random s_rand = new System.Random();
		static int s_seed;

		/// <summary>Setting the seed restarts the sequence, so runs repeat.</summary>
		public static int seed { get => s_seed; set { s_seed = value; s_rand = new System.Random(value); } }
		/// <summary>An int from min up to, not including, max (min when they are equal).</summary>
		public static int Range(int min, int max) => s_rand.Next(min, max);
	}
}
