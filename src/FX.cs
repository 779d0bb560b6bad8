using System.Collections;
using UnityEngine;

public class FX : MonoBehaviour
{
	public static void SpawnNewFX(string path, Transform at)
	{
		PoolManager.GetPoolFX(new SpawnInfo(path)).transform.position = at.position;
	}

	public static void SpawnNewFX(SpawnInfo spawn_info)
	{
		PoolManager.GetPoolFX(spawn_info);
	}

	// The effect goes back to the pool once its time is up.
	public void SetFxDuration(float seconds)
	{
		StartCoroutine(BackToPool(seconds));
	}

	IEnumerator BackToPool(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		gameObject.SetActive(false);
	}
}
