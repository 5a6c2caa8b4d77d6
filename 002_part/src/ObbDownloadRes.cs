using UnityEngine;
using System.Collections;

/// <summary>
/// The expansion-file download screen.
/// </summary>
public static class ObbDownloadRes
{
	public static void SystemInit(byte[] menuParts, Font[] fonts, Material[] mats, string msg)
	{
	}

	public static IEnumerator DLFlow()
	{
		yield break;
	}
}
