using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts in a scene of its own, made as the example makes it, with the hero not yet active.
public abstract class SceneTest
{
	protected GameObject hero;
	protected ModelInfo model;
	protected SetupCharacter setup;

	protected SceneTest()
	{
		Build(true);
	}

	protected void Build(bool is_playing)
	{
		Application.UnloadScene();
		PoolManager.pools.Clear();
		Gizmos.cubes.Clear();
		hero = Scene.Build(is_playing);
		model = hero.GetComponent<ModelInfo>();
		setup = hero.GetComponent<SetupCharacter>();
	}

	protected void Play()
	{
		hero.SetActive(true);
	}

	protected void Special(string special, int type = 0)
	{
		setup.SkelSpecialProj(new AnimationEvent { stringParameter = special, intParameter = type });
	}

	// Where the active instances of that path stand, in the order the pool made them.
	protected static Vector3[] Made(string path)
	{
		List<GameObject> pool;
		return PoolManager.pools.TryGetValue(path, out pool) ? pool.Where(go => go.activeSelf).Select(go => go.transform.position).ToArray() : new Vector3[0];
	}
}
