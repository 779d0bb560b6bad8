/*
 * Lays out one scene in the stub world and returns the hero, still inactive. It makes a camera
 * with a follow zone, a LevelManager object whose ModelInfo becomes the game-wide player model, an
 * empty tile_sea and the hero with its values and components. Nothing on the hero wakes until the
 * caller activates it, so tests can change values or SetupCharacter fields in between.
 */
using UnityEngine;

// The host's part for one scene, as the Unity editor would lay it out: a camera, the level's
// manager, the sea and the hero, whose components wake when it is activated.
public static class Scene
{
	public static GameObject Build(bool is_playing)
	{
		Application.isPlaying = is_playing;

		GameObject cam_go = new GameObject("Main Camera");
		cam_go.transform.position = new Vector3(0, 0, -10);
		cam_go.AddComponent<Camera>();
		// Must come after Camera: the stub wakes each component as it is attached to an active
		// object, and this Awake reads the Camera at once. With the stub's size 5 and aspect 16/9,
		// cam_size comes out about (17.78, 10).
		cam_go.AddComponent<CameraAdaptable>();
		// y 0 and height 6 put the zone top at 3, the bound the explosion test checks.
		cam_go.AddComponent<FollowTarget>().collisionZone = new Rect(0, 0, 20, 6);

		GameObject level_go = new GameObject("LevelManager");
		level_go.AddComponent<ModelInfo>();
		// Same order rule: LevelManager's Awake takes the ModelInfo added just before.
		level_go.AddComponent<LevelManager>();
		// The water-effect test expects the do_water_effect trigger only while this is active.
		new GameObject("tile_sea");

		GameObject hero = new GameObject("Hero");
		// Deactivated before any component is added, so Attach wakes none of them here.
		hero.SetActive(false);
		hero.transform.position = new Vector3(1, -1, 0);
		ModelInfo model = hero.AddComponent<ModelInfo>();
		model.SetFlag("isPlayer", true);
		model.SetFloat("health", 50);
		model.SetString("weapon.path", "Weapons/sword");
		model.SetString("weapon.config", "sharp");
		model.SetString("credits.name", "Hero");
		model.SetFloat("credits.offset_y", 1.5f);
		// With 4 projectiles 0.5 s apart, the last one comes at 1.5 s.
		model.SetFloat("FX/special_rain.proj_num", 4);
		model.SetFloat("FX/special_rain.proj_interval", 0.5f);
		model.SetFloat("special_breads_num_items", 3);
		model.SetFloat("special_breads_prob_coin", 1);
		model.SetFloat("special_breads_prob_weapon", 1);
		model.SetString("special_breads_weapon_list", "weapon_sword,weapon_axe");
		model.SetFloat("special_breads_wait_btw_items", 0.2f);
		model.SetFloat("special_explosion_ring_0", 6);
		model.SetFloat("special_explosion_dist_0", 2);
		model.SetFloat("special_explosion_ring_1", 8);
		model.SetFloat("special_explosion_dist_1", 5);
		model.SetFloat("special_fire_dist_0", 2);
		model.SetFloat("special_fire_dist_1", 1);
		model.SetFloat("special_fire_dist_2", 1);
		model.SetFloat("special_fire_dist_btw_fires", 1);
		model.SetFloat("special_fire_wait_btw_fires", 0.25f);
		model.SetFloat("special_fire_duration", 0.6f);
		hero.AddComponent<Rigidbody2D>();
		hero.AddComponent<ActionDamage>();
		GameObject state_go = new GameObject("State");
		state_go.transform.parent = hero.transform;
		state_go.AddComponent<StateHandler>();

		SetupCharacter setup = hero.AddComponent<SetupCharacter>();
		// The stub loads a template that is kept out of the scene and never wakes. A missing file
		// gives null, and the next line then throws. Copies carry the override controller by
		// reference.
		setup.prefabSkel = Resources.Load("Characters/hero_skel") as GameObject;
		setup.prefabSkel.GetComponent<AnimationSetOverride>().overrideSet = new AnimatorOverrideController { name = "hero_overrides" };
		// The base controller that set-up puts under the override set.
		setup.controller = new RuntimeAnimatorController { name = "hero_controller" };
		setup.gizmoColor = new Color(0, 1, 0, 1);
		return hero;
	}
}
