/*
 * Checks SetupCharacter's set-up and its event handlers. Each test starts from the fresh scene
 * that SceneTest builds, with the hero inactive, so values and fields can be changed before Play()
 * wakes it. Build can be called again within a test to start over, for example with a different
 * flag or value.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class SetupCharacterTests : SceneTest
{
	[Fact]
	public void SetUpBuildsTheSkeletonAndHandsOutItsParts()
	{
		// Copy carries the public enabled field over, so the skeleton copy starts disabled too,
		// and the assert below expects set-up to re-enable it.
		setup.prefabSkel.GetComponent<Animator>().enabled = false;
		Play();
		Transform skel_t = hero.transform.FindChild("Skel");
		Animator animator = skel_t.GetComponent<Animator>();
		// The skeleton stands on the hero, at (1, -1, 0).
		Assert.Equal(hero.transform.position, skel_t.position);
		Assert.True(animator.enabled);
		Assert.Same(setup.controller, ((AnimatorOverrideController)animator.runtimeAnimatorController).runtimeAnimatorController);
		Assert.Same(animator, setup.GetAnimator());
		Assert.Same(skel_t.GetComponent<SkeletalSprite>(), setup.GetSkeletal());
		Assert.Same(hero.GetComponent<Rigidbody2D>(), setup.GetRigidBody2D());
		Assert.Same(model, setup.GetModel());
		Assert.Same(hero.transform.FindChild("State").GetComponent<StateHandler>(), setup.GetStateHandler());
	}

	[Fact]
	public void SetUpWithoutPrefabOrControllerWarns()
	{
		StringWriter log = new StringWriter();
		// The stub's Debug.Log writes to the console, so this captures the warnings.
		Console.SetOut(log);
		setup.prefabSkel = null;
		model.SetString("weapon.path", "");
		Play();
		Assert.Contains("Please add prefab", log.ToString());
		// The log keeps the first warning, and the check below looks for the second next to it.
		Build(true);
		setup.controller = null;
		Play();
		Assert.Contains("Please add controller", log.ToString());
	}

	[Fact]
	public void GizmoIsDrawnInEditModeOnly()
	{
		// False sets Application.isPlaying off, which is the edit-mode case.
		Build(false);
		Play();
		setup.OnDrawGizmos();
		Assert.Null(hero.transform.FindChild("Skel"));
		// In edit mode set-up is expected not to run, so maxHealth is never set and reads 0.
		Assert.Equal(0, model.GetFloat("maxHealth"));
		// The cube centre is the hero at (1, -1, 0) raised by 0.25, with size 0.5 by 0.5 in
		// Scene's colour; Single also fails on a second cube.
		Assert.Equal((new Vector3(1, -0.75f, 0), new Vector3(0.5f, 0.5f, 0), setup.gizmoColor), Assert.Single(Gizmos.cubes));
		Build(true);
		Play();
		setup.OnDrawGizmos();
		Assert.Empty(Gizmos.cubes);
	}

	[Fact]
	public void OnlyAPlayerInASeaLevelGetsTheWaterEffect()
	{
		Play();
		Assert.Equal(new[] { "do_water_effect" }, setup.GetAnimator().triggers);
		Build(true);
		model.SetFlag("isPlayer", false);
		Play();
		Assert.Empty(setup.GetAnimator().triggers);
		Build(true);
		// Find skips inactive objects, so the level now looks like it has no sea.
		GameObject.Find("tile_sea").SetActive(false);
		Play();
		Assert.Empty(setup.GetAnimator().triggers);
	}

	[Fact]
	public void EnableSetsMaxHealthOnceAndRecordsTheStartPoint()
	{
		Play();
		Assert.Equal(50, model.GetFloat("maxHealth"));
		hero.SetActive(false);
		// The second enable sees health 20 and a new position. maxHealth stays 50, so it is set
		// only once, while initPos follows to (4, 2, 0).
		model.SetFloat("health", 20);
		hero.transform.position = new Vector3(4, 2, 0);
		hero.SetActive(true);
		Assert.Equal(50, model.GetFloat("maxHealth"));
		Assert.Equal(new Vector3(4, 2, 0), model.GetVec3("initPos"));
	}

	[Fact]
	public void WeaponIsEquippedAtTheSocketOnlyWithAPath()
	{
		Play();
		Transform socket = setup.GetSkeletal().transform.FindChild("weapon");
		HeroWeapon weapon = socket.GetComponentInChildren<HeroWeapon>();
		Assert.Same(socket, weapon.transform.parent);
		// Local position zero puts the weapon exactly on its socket.
		Assert.Equal(Vector3.zero, weapon.transform.localPosition);
		Assert.Same(model, weapon.ownerModel);
		Assert.Equal("sharp", weapon.config);
		Build(true);
		model.SetString("weapon.path", "");
		Play();
		// With an empty path, no HeroWeapon exists anywhere under the skeleton.
		Assert.Null(setup.GetSkeletal().GetComponentInChildren<HeroWeapon>());
	}

	[Fact]
	public void CreditsLabelShowsTheNameAndIsReused()
	{
		Play();
		Transform label = hero.transform.FindChild("credits_lbl");
		// The hero's y of -1 plus credits.offset_y 1.5 gives 0.5, and the label sits 0.1 toward
		// the camera.
		Assert.Equal(new Vector3(1, 0.5f, -0.1f), label.position);
		hero.SetActive(false);
		model.SetString("credits.name", "Hero II");
		// The reference taken before re-enabling still points at the label, so the same label is
		// reused and its text is updated.
		hero.SetActive(true);
		Assert.Equal("Hero II", label.FindChild("credits_txt").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void SoundEventPlaysOnTheSfxChannel()
	{
		Play();
		AudioClip clip = new AudioClip();
		setup.SpecialFXSoundEvent(new AnimationEvent { objectReferenceParameter = clip });
		AudioSource source = GameObject.Find("audio_SFX").GetComponent<AudioSource>();
		Assert.Same(clip, source.clip);
		Assert.False(source.loop);
		Assert.True(source.isPlaying);
	}

	[Fact]
	public void EffectEventSpawnsAtTheCharacter()
	{
		Play();
		setup.SkelSpawnNewFX(new AnimationEvent { stringParameter = "FX/special_explosion" });
		// Made lists active instances only: one explosion, on the hero.
		Assert.Equal(new[] { hero.transform.position }, Made("FX/special_explosion"));
	}

	[Fact]
	public void InvincibilityLastsUntilEveryStartHasEnded()
	{
		Play();
		GameObject ki = new GameObject("ki");
		model.SetFloat("ki.recover_health", 20);
		model.SetFloat("health", 20);
		// Open starts: Invencible brings the count to 1, DoKi to 2, NoInvencible back to 1, so the
		// flag stays. Health goes 20 + 20 = 40.
		setup.Invencible();
		setup.DoKi(ki);
		setup.NoInvencible();
		Assert.True(model.GetFlag("is_invencible"));
		Assert.Equal(40, model.GetFloat("health"));
		// 40 + 20 is capped at maxHealth 50, and the count is 2 again.
		setup.DoKi(ki);
		Assert.Equal(50, model.GetFloat("health"));
		setup.EndKi(ki);
		// Both DoKi starts are closed, so the count is 0 and the flag is cleared.
		setup.EndKi(ki);
		Assert.False(model.GetFlag("is_invencible"));
		// An end without a start leaves the count below 0, and the next end still clears the flag.
		setup.EndKi(ki);
		setup.Invencible();
		setup.NoInvencible();
		Assert.False(model.GetFlag("is_invencible"));
	}

	[Fact]
	public void ForceTakesTheMultiplierAndEndsAtOne()
	{
		Play();
		GameObject power = new GameObject("power");
		power.AddComponent<ModelInfo>().SetFloat("multiplier", 3);
		setup.IncreaseForce(power);
		Assert.Equal(3, model.GetFloat("hit_multiplier"));
		setup.EndIncreaseForce(power);
		// The multiplier goes back to 1, whatever it was raised to.
		Assert.Equal(1, model.GetFloat("hit_multiplier"));
	}

	[Fact]
	public void CoolDownRefillsThePlayersSpecialCharges()
	{
		Play();
		setup.RestartCoolDownSpAtt(hero);
		// The charges land on the LevelManager's ModelInfo, the game-wide player model, not on the
		// hero's.
		ModelInfo player = GameObject.Find("LevelManager").GetComponent<ModelInfo>();
		foreach(string special in new[] { "kame", "ki", "rain", "breads", "explosion", "fire" })
			Assert.Equal(1, player.GetFloat("special_" + special + "_charge"));
	}
}
