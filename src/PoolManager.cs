/*
 * Hands out effect instances by prefab path. It reuses an inactive one before instantiating a new
 * one, and activates whichever it returns.
 */
using UnityEngine;
using System.Collections.Generic;

public class PoolManager : MonoBehaviour
{
	// Every instance made, by prefab path; the inactive ones are handed out again.
	public static Dictionary<string, List<GameObject>> pools = new Dictionary<string, List<GameObject>>();

	public static GameObject GetPoolFX(SpawnInfo spawn_info)
	{
		List<GameObject> pool;
		if(!pools.TryGetValue(spawn_info.spawnPath, out pool))
		{
			pool = new List<GameObject>();
			pools[spawn_info.spawnPath] = pool;
		}

		// Searches in creation order, so the earliest inactive instance comes back first.
		GameObject go = pool.Find(pooled => !pooled.activeSelf);
		if(!go)
		{
			go = GameObject.Instantiate(Resources.Load(spawn_info.spawnPath)) as GameObject;
			pool.Add(go);
		}
		// Without a position, a reused instance stays where it last stood.
		if(spawn_info.hasPosition)
		{
			go.transform.position = spawn_info.spawnPos;
		}
		go.SetActive(true);
		return go;
	}
}
