/*
 * Marks a scene change, then a temporary object waits until its Update has run three times,
 * unloads unused assets, collects garbage, resets native packet state, clears the flag and
 * destroys itself.
 */
using UnityEngine;
using System.Collections;

public class Cleaner : MonoBehaviour
{
	private int		m_lateFrame = 3;

	public static void Cleaning()
	{
		Global.Flag |= GlobalFlag.SceneChanging;
		new GameObject().AddComponent<Cleaner>();
	}
	private void Start()
	{
		StartCoroutine( Clean() );
	}
	private IEnumerator Clean()
	{
		while( m_lateFrame > 0 ){
			yield return 0;
		}

		// メモリ開放
		yield return Resources.UnloadUnusedAssets();
		System.GC.Collect(2);

		yield return 0;
		System.GC.WaitForPendingFinalizers();
		NativeManager.ResetNativePacket();
		MenuPortSystem.ResetNativePacket();
		ParticleSystem.ResetNativePacket();

		yield return 0;
		Global.Flag &= ~GlobalFlag.SceneChanging;
		Object.Destroy( gameObject );
	}
	private void Update()
	{
		m_lateFrame--;
	}
}
