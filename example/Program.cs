/*
 * Builds the scene in play mode and activates the hero, then logs what its set-up produced:
 * skeleton, animator controllers and triggers, model values, weapon and credits label. It then
 * calls the animation-event handlers directly, as the Animator would, for a sound, an effect and
 * four specials. Pools are static and shared, so each special starts by clearing them and the
 * listing after it shows only that special's instances.
 */
using UnityEngine;

// The start: plays the host's part for one scene, sends the animation events that the Animator
// would, advances the clock and prints what came of each.
public static class Program
{
	public static void Main()
	{
		GameObject hero = Scene.Build(true);
		// Scene.Build leaves the hero inactive, and activation is what wakes its components in the
		// stub (Awake, then OnEnable), so every lookup below depends on this call.
		hero.SetActive(true);
		SetupCharacter setup = hero.GetComponent<SetupCharacter>();
		ModelInfo model = setup.GetModel();
		Transform skel_t = setup.GetSkeletal().transform;
		Animator animator = setup.GetAnimator();
		// The cast throws unless set-up swapped the Animator's controller for an override set.
		Debug.Log("Skel at " + skel_t.position + ", plays " + animator.runtimeAnimatorController.name + " over "
			+ ((AnimatorOverrideController)animator.runtimeAnimatorController).runtimeAnimatorController.name
			+ ", triggers: " + string.Join(",", animator.triggers));
		Debug.Log("maxHealth " + model.GetFloat("maxHealth") + ", initPos " + model.GetVec3("initPos"));
		// FindChild searches direct children only, so the socket must sit right under the
		// skeleton; the weapon may be deeper.
		HeroWeapon weapon = skel_t.FindChild("weapon").GetComponentInChildren<HeroWeapon>();
		Debug.Log("weapon " + weapon.gameObject.name + " at " + weapon.transform.position + ", config " + weapon.config + ", held by " + weapon.ownerModel.gameObject.name);
		Transform credits_t = hero.transform.FindChild("credits_lbl");
		Debug.Log("credits_lbl at " + credits_t.position + ": " + credits_t.FindChild("credits_txt").GetComponent<TextMesh>().text);

		setup.SpecialFXSoundEvent(new AnimationEvent { objectReferenceParameter = new AudioClip { name = "special_whoosh" } });
		// Find sees only active scene objects, and Scene makes no audio_SFX, so this works only
		// once the event above has played on that channel.
		AudioSource sfx = GameObject.Find("audio_SFX").GetComponent<AudioSource>();
		Debug.Log("SFX plays " + sfx.clip.name + ", loop " + sfx.loop);
		setup.SkelSpawnNewFX(new AnimationEvent { stringParameter = "FX/itemfeedback_yellow" });
		Print("FX/itemfeedback_yellow");

		string[] specials = { "FX/special_rain", "FX/items", "FX/special_explosion", "FX/special_fire" };
		foreach(string special in specials)
		{
			// Only what this special makes is listed.
			PoolManager.pools.Clear();
			// Only Time.Advance moves the stub clock, so the four starts read 0, 3, 6 and 9.
			float start = Time.time;
			setup.SkelSpecialProj(new AnimationEvent { stringParameter = special, intParameter = 0 });
			// Coroutine steps due later than this stay queued and run in a later Advance, after
			// the pools were cleared.
			Time.Advance(3);
			Debug.Log(special + " from t=" + start + ":");
			foreach(string path in PoolManager.pools.Keys)
				Print(path);
		}
	}

	/// <summary>
	/// The path must already have a pool, or the indexer throws KeyNotFoundException.
	/// </summary>
	static void Print(string path)
	{
		foreach(GameObject go in PoolManager.pools[path])
			Debug.Log("  " + path + " at " + go.transform.position + (go.activeSelf ? "" : ", back in the pool"));
	}
}
