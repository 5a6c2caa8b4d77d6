using UnityEngine;

public static class Utility
{
	/// <summary>A random int from 0 to n inclusive.</summary>
	public static int Rand(int n)
	{
		return Random.Range(0, n + 1);
	}

	public static float Clamp(float v, float min, float max)
	{
		return Mathf.Clamp(v, min, max);
	}
}
