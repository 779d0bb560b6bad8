/*
 * At play time, builds a character from a skeleton prefab placed under this object, gives its
 * Animator the set controller, records starting health and position, attaches a weapon named in
 * the character's ModelInfo and shows an optional credit label. It then receives animation events
 * and effect callbacks: it plays sounds, spawns FX, and runs special-attack patterns as coroutines
 * that read counts, distances and timings from ModelInfo. It also counts overlapping invincibility
 * sources, sets the hit multiplier and resets special charges. Unity calls Awake before the first
 * OnEnable, and AcquireWeapon in OnEnable depends on the _skel that Awake creates.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Unity also calls these callbacks in the editor, so Awake and OnEnable return early when not
/// playing and only the gizmo marker runs there.
/// </summary>
[ExecuteInEditMode]
public class SetupCharacter : MonoBehaviour
{
	/// <summary>
	/// Instantiated once in Awake as a child named "Skel"; it supplies the SkeletalSprite and the
	/// Animator.
	/// </summary>
	public GameObject prefabSkel;
	/// <summary>
	/// Assigned to the skeleton's Animator; if the prefab has no Animator or this is unset, Awake
	/// only logs a warning.
	/// </summary>
	public RuntimeAnimatorController controller;
	private Animator _animator;
	private Rigidbody2D _rb2d;
	private SkeletalSprite _skel;
	private ModelInfo _model;
	private StateHandler _handler;
	public Color gizmoColor;
	/// <summary>
	/// Set in Awake: true only when the model has the isPlayer flag and the scene holds an object
	/// named "tile_sea".
	/// </summary>
	private bool is_water_level;
	/// <summary>
	/// Counts active invincibility sources. Invencible and DoKi add one, NoInvencible and EndKi
	/// take one away, and the flag is cleared only when the count falls to zero or below.
	/// </summary>
	private int fx_invencible_count;

	void Awake()
	{
		if(!Application.isPlaying)
			return;
		
		_handler = GetComponentInChildren<StateHandler>();
		_model = GetComponent<ModelInfo>();
		if(prefabSkel) {
			// The world position is copied before parenting, so the skeleton starts exactly at the
			// character's position.
			GameObject skel_go = GameObject.Instantiate(prefabSkel) as GameObject;
			skel_go.name = "Skel";
			skel_go.transform.position = transform.position;
			skel_go.transform.parent = transform;
			_skel = skel_go.GetComponent<SkeletalSprite>();
			// The rigidbody comes from this object, not the skeleton, and is only looked up when a
			// prefab is set.
			_rb2d = GetComponent<Rigidbody2D>();
			_animator = skel_go.GetComponent<Animator>();

			if(controller && _animator)
			{
				_animator.runtimeAnimatorController = controller;
				_animator.enabled = true;
				_animator.logWarnings = false;
				// RedoOverride runs only after the new controller is in place on the Animator.
				AnimationSetOverride animation_override_comp = skel_go.GetComponent<AnimationSetOverride>();
				if(animation_override_comp)
				{
					animation_override_comp.RedoOverride();
				}

				// GameObject.Find returns null when no object of that name exists, which reads as
				// false here.
				is_water_level = _model.GetFlag("isPlayer") && GameObject.Find("tile_sea");
				DoWaterEffect();
			}
			else
			{
				//error!!
				Debug.LogWarning("Please add controller in SetupCharacter Script");
			}
		}
		else
		{
			//error!!
			Debug.LogWarning("Please add prefab in SetupCharacter Script");
		}
	}

	/// <summary>
	/// Fires the trigger only on water levels; it is public, so other code can replay it.
	/// </summary>
	public void DoWaterEffect(){
		if(is_water_level == true){
			_animator.SetTrigger("do_water_effect");
		}
	}
	
	/// <summary>
	/// Runs on every enable, so initPos is overwritten with the current position each time and the
	/// weapon and credits are applied again.
	/// </summary>
	void OnEnable()
	{
		if(!Application.isPlaying)
			return;
		
		// Looked up again here if Awake has not set it.
		if(!_model)
		{
			_model = GetComponent<ModelInfo>();
		}
		float max_health_set = _model.GetFloat("maxHealth");
		// A maxHealth of zero or less counts as unset; for example, maxHealth 0 with health 100
		// becomes maxHealth 100.
		if(max_health_set <= 0)
		{
			_model.SetFloat("maxHealth", _model.GetFloat("health"));
		}
		
		_model.SetVec3("initPos", transform.position);
		
		// Passing this object means the weapon path and config are read from this character's own
		// ModelInfo.
		AcquireWeapon(gameObject);

		TryCreditCharacter();
	}

	/// <summary>
	/// A null or empty credits.name shows no label. An existing credits_lbl child is reused, so
	/// repeated enables don't stack labels.
	/// </summary>
	void TryCreditCharacter()
	{
		string credit_name = _model.GetString("credits.name");
		if(!string.IsNullOrEmpty(credit_name))
		{
			Transform t = transform.FindChild("credits_lbl");
			if(!t)
			{
				GameObject go_temp = GameObject.Instantiate(Resources.Load("UI/credits_lbl")) as GameObject;
				go_temp.name = "credits_lbl";
				t = go_temp.transform;
				t.parent = transform;
				// Places the label credits.offset_y above the pivot and 0.1 toward negative z; for
				// example, offset_y 2 gives local (0, 2, -0.1).
				t.localPosition = Vector3.up * _model.GetFloat("credits.offset_y") - Vector3.forward * 0.1f;
			}
			// The label prefab must have a child named credits_txt that holds a TextMesh.
			TextMesh tmesh = t.FindChild("credits_txt").GetComponent<TextMesh>();
			if(tmesh)
			{
				tmesh.text = credit_name;
			}
		}
	}

	public Animator GetAnimator()
	{
		return _animator;
	}
	
	public Rigidbody2D GetRigidBody2D()
	{
		return _rb2d;
	}
	
	public SkeletalSprite GetSkeletal()
	{
		return _skel;
	}
	
	public ModelInfo GetModel()
	{
		return _model;
	}
	
	public StateHandler GetStateHandler()
	{
		return _handler;
	}
	
	/// <summary>
	/// Drawn only in edit mode. The 0.5 square is raised by half its side so its bottom edge sits
	/// on the pivot: a pivot at y 0 gives a cube spanning y 0 to 0.5.
	/// </summary>
	public void OnDrawGizmos()
	{
		if(!Application.isPlaying) {
			float side_size = 0.5f;
			Gizmos.color = gizmoColor;
			Vector3 center_pos = new Vector3(transform.position.x, transform.position.y + side_size/2, transform.position.z);
			Gizmos.DrawCube (center_pos , new Vector3(side_size, side_size, 0));
		}
	}

	/// <summary>
	/// Reads weapon.path and an optional weapon.config from the given object's ModelInfo, takes an
	/// instance from the pool, and snaps it to the skeleton's "weapon" socket with an identity
	/// local transform. It then equips it against this character's model. It returns without effect
	/// for a null object, no ModelInfo, an empty path, or no pooled object.
	/// </summary>
	public void AcquireWeapon(GameObject _weapon_go)
	{
		if(!_weapon_go)
			return;

		ModelInfo _weapon_go_model = _weapon_go.GetComponent<ModelInfo>();
		if(!_weapon_go_model)
			return;


		GameObject go_weapon = null;
		string weapon_path = _weapon_go_model.GetString("weapon.path");
		string weapon_config = string.Empty;
		if(!string.IsNullOrEmpty(weapon_path))
		{
			SpawnInfo si_weapon = new SpawnInfo();
			si_weapon.spawnPath = weapon_path;
			
			weapon_config = _weapon_go_model.GetString("weapon.config");
			if(!string.IsNullOrEmpty(weapon_config))
			{
				// The config list is created only when a config is given.
				si_weapon.spawnConfigs = new List<string>();
				si_weapon.spawnConfigs.Add(weapon_config);
			}
			
			go_weapon = PoolManager.GetPoolFX(si_weapon);
		}
		
		if(go_weapon)
		{
			HeroWeapon go_weapon_hweapon = go_weapon.GetComponent<HeroWeapon>();
			go_weapon.transform.parent = _skel.GetSocketBone("weapon").socket_t;
			go_weapon.transform.localPosition = Vector3.zero;
			go_weapon.transform.localRotation = Quaternion.identity;
			go_weapon.transform.localScale = Vector3.one;
			if(go_weapon_hweapon)
			{
				// The config is passed even when it is empty.
				go_weapon_hweapon.EquipWeapon(_model, weapon_config);
			}
		}
	}

	public void ResetCharacter() {

	}

	/// <summary>
	/// Animation event handler: the clip comes from the event's object parameter, and the "as" cast
	/// yields null if that object is not an AudioClip.
	/// </summary>
	public void SpecialFXSoundEvent(AnimationEvent evnt_data)
	{
		AudioClip special_clip = evnt_data.objectReferenceParameter as AudioClip;
		AudioManager.PlaySound(special_clip, false, "SFX");
	}

	/// <summary>
	/// Animation event handler: the event's string is the FX path, spawned with this transform.
	/// </summary>
	public void SkelSpawnNewFX(AnimationEvent _animEvt) {
		FX.SpawnNewFX(_animEvt.stringParameter, transform);
	}

	/// <summary>
	/// Animation event handler: the event's int selects the variant and its string selects which
	/// pattern SpecialProjPos runs.
	/// </summary>
	public void SkelSpecialProj(AnimationEvent _animEvt)
	{
		StartCoroutine( SpecialProjPos(_animEvt.intParameter , _animEvt.stringParameter ));
	}

	private void DoSpecialProj(int type, string spawn_info)
	{
		StartCoroutine( SpecialProjPos(type, spawn_info) );
	}

	
	/// <summary>
	/// Spawns one special-attack pattern, chosen by the FX path, using the camera's collision zone
	/// for placement and limits. Counts, distances and waits come from ModelInfo keys. Paths with
	/// no matching case spawn nothing.
	/// </summary>
	IEnumerator SpecialProjPos( int type , string spawn_info )
	{
		Rect cam_zone = CameraAdaptable.cam_t.GetComponent<FollowTarget>().collisionZone;


		switch(spawn_info){
			case "FX/special_rain":
			{
				//ESPECIFICO PARA LLUVIA
				int num_proj = (int)_model.GetFloat(spawn_info + ".proj_num");
				float wait_proj = _model.GetFloat(spawn_info + ".proj_interval");
				
				Vector3 temp_center_pos = CameraAdaptable.cam_t.position;
				var spawn_center = new Vector2(temp_center_pos.x , cam_zone.y);
				
				for(int i = 0 ; i < num_proj ; ++i)
				{
					//SE SETEA LOS ANGULOS PARA CADA NUEVO PROJ
					float angle_section = (Mathf.PI * 2) / num_proj;
					// The circle is cut into num_proj equal sectors with one random angle in each,
					// so drops spread around evenly; with 4 drops, drop 0 falls between 0 and π/2.
					float rand_angle = Random.Range( i * angle_section , (i + 1) * angle_section);
					float rand_dist = Random.Range(0.15f , 0.9f);
					
					GameObject new_fx = PoolManager.GetPoolFX( new SpawnInfo(spawn_info) );
					
					// Positions lie on an ellipse around the camera x and cam_zone.y: the
					// horizontal radius is up to half the camera width and the vertical radius is
					// 1.15 units, both scaled by rand_dist. With width 10, rand_dist 0.5 and angle
					// 0, the drop lands 2.5 units right of center.
					new_fx.transform.position = spawn_center 
						+ Vector2.right * Mathf.Cos(rand_angle) * rand_dist * (CameraAdaptable.cam_size.x/2) 
							+ Vector2.up * Mathf.Sin(rand_angle) * rand_dist * 1.15f;
					new_fx.GetComponent<Projectile>().Throw(gameObject , new_fx.transform.position , Vector2.zero);
					
					// A zero interval spawns every drop in the same frame.
					if(wait_proj > 0)
						yield return new WaitForSeconds(wait_proj);
				}
				break;
			}
			case "FX/items":
			{
				//ESPECIFICO PARA PLAGA DE PANES
				DebugConsole.Log("lanzando panes y peces");
				// The shared table is rebuilt from the current model values on each run.
				items_prob_list.Clear();

				float prob_bread = _model.GetFloat("special_breads_prob_bread");
				float prob_fish = _model.GetFloat("special_breads_prob_fish");
				float prob_weapon = _model.GetFloat("special_breads_prob_weapon");
				float prob_coin = _model.GetFloat("special_breads_prob_coin");
				float prob_shield = _model.GetFloat("special_breads_prob_shield");
				float prob_globe = _model.GetFloat("special_breads_prob_globe");

				// Each enabled type stores a cumulative upper bound. Bread 1, fish 1 and coin 2
				// give a total of 4 and bounds 0.25, 0.5 and 1.0, so a draw of 0.3 picks fish.
				float prob_total = (prob_bread + prob_fish + prob_weapon + prob_coin + prob_shield + prob_globe);
				float accumulated = 0;
				if(prob_bread > 0)
				{
					ItemData new_bread_data  = new ItemData();
					new_bread_data.resource_name = "Items/health_bread";
					new_bread_data.prob = accumulated + (prob_bread / prob_total);
					accumulated = new_bread_data.prob;
					items_prob_list.Add(new_bread_data);
				}
				if(prob_fish > 0)
				{
					ItemData new_fish_data  = new ItemData();
					new_fish_data.resource_name = "Items/fish_03";
					new_fish_data.prob = accumulated + (prob_fish / prob_total);
					accumulated = new_fish_data.prob;
					items_prob_list.Add(new_fish_data);
				}

				string[] weapon_list=null;

				if(prob_weapon > 0)
				{
					// The weapon names are read only when weapons can be drawn, which is also the
					// only case that adds a "weapons" entry.
					weapon_list = _model.GetString("special_breads_weapon_list").Split(',');
					ItemData new_weapon_data  = new ItemData();
					new_weapon_data.resource_name = "weapons";
					new_weapon_data.prob = accumulated + (prob_weapon / prob_total);
					accumulated = new_weapon_data.prob;
					items_prob_list.Add(new_weapon_data);
				}
				if(prob_coin > 0)
				{
					ItemData new_coin_data  = new ItemData();
					new_coin_data.resource_name = "coins";
					new_coin_data.prob = accumulated + (prob_coin / prob_total);
					accumulated = new_coin_data.prob;
					items_prob_list.Add(new_coin_data);
				}
				if(prob_shield > 0)
				{
					ItemData new_shield_data  = new ItemData();
					new_shield_data.resource_name = "Items/pow_shield";
					new_shield_data.prob = accumulated + (prob_shield / prob_total);
					accumulated = new_shield_data.prob;
					items_prob_list.Add(new_shield_data);
				}
				if(prob_globe > 0)
				{
					ItemData new_globe_data  = new ItemData();
					new_globe_data.resource_name = "Items/pow_globe";
					new_globe_data.prob = accumulated + (prob_globe / prob_total);
					accumulated = new_globe_data.prob;
					items_prob_list.Add(new_globe_data);
				}
				int num_items = (int)_model.GetFloat("special_breads_num_items");
				string[] resource_name_list = new string[num_items];

				for(int k = 0 ; k < num_items ; k++){
					// The first entry whose accumulated prob reaches the draw is taken, so each
					// enabled item type comes out in its configured share.
					float rand_prob = UnityEngine.Random.Range(0f , 1f);
					int random_item = 0;
					// Stopping at the last entry means a draw above a final bound that rounds just
					// below 1 still picks the last type.
					while(random_item < items_prob_list.Count - 1 && items_prob_list[random_item].prob < rand_prob)
						random_item++;
					switch(items_prob_list[random_item].resource_name){
					case "weapons":
						int limit = weapon_list.Length;
						int random_weapon = UnityEngine.Random.Range( 0 ,limit );
						resource_name_list[k] = "Items/" + weapon_list[random_weapon];
						DebugConsole.Log("WEAPON" + resource_name_list[k]);
						break;
					case "coins":
						float tmp_coin = UnityEngine.Random.Range(0f,1f);
						// About one coin in five is small; the rest are medium.
						resource_name_list[k] = tmp_coin <= 0.2F ? "Items/coin_small" : "Items/coin_med";
						break;
					default:
						resource_name_list[k] = items_prob_list[random_item].resource_name;
						break;
					}
				}
				
				// Items use the same ellipse as the rain, but with distances from 0.6 to 0.9 they
				// land further out.
				Vector3 temp_center_pos = CameraAdaptable.cam_t.position;
				var spawn_center = new Vector2(temp_center_pos.x , cam_zone.y);
				float wait_items = _model.GetFloat("special_breads_wait_btw_items");
				
				for(int i = 0 ; i < num_items ; ++i)
				{
					//SE SETEA LOS ANGULOS PARA CADA NUEVO PROJ
					float angle_section = (Mathf.PI * 2) / num_items;
					float rand_angle = Random.Range( i * angle_section , (i + 1) * angle_section);
					float rand_dist = Random.Range(0.6f , 0.9f);
					
					Vector3 pos = spawn_center 
						+ Vector2.right * Mathf.Cos(rand_angle) * rand_dist * (CameraAdaptable.cam_size.x/2) 
							+ Vector2.up * Mathf.Sin(rand_angle) * rand_dist * 1.15f;
					// As in the other patterns, the position is appended to the FX path after
					// "||".
					var spInfo = "FX/itemfeedback_yellow||" + pos.ToString();
					FX.SpawnNewFX(new SpawnInfo(spInfo));
					// The yellow feedback shows 0.1 seconds before the item itself appears there.
					yield return new WaitForSeconds(0.1f);
					// Index i matches the name drawn at index k above, so the items appear in draw
					// order.
					GameObject new_fx = PoolManager.GetPoolFX( new SpawnInfo(resource_name_list[i]) );
					new_fx.transform.position = pos;
					
					if(wait_items > 0)
						yield return new WaitForSeconds(wait_items);
				}
				break;
			}
			case "FX/special_explosion":
			{
				//ESPECIFICO PARA EXPLOSION KI
				int totalPoints = (int)(type == 0 ? _model.GetFloat("special_explosion_ring_0") : _model.GetFloat("special_explosion_ring_1"));
				
				float dist = (type == 0 ? _model.GetFloat("special_explosion_dist_0") : _model.GetFloat("special_explosion_dist_1"));
				
				// The points are evenly spaced with no randomness: 8 points sit 45 degrees apart,
				// starting directly to the right.
				float angle_section = (Mathf.PI * 2) / totalPoints;
				float angle = 0;
				
				//LIMITS
				float limitYMax = cam_zone.y + cam_zone.height/2;
				
				for(int i = 0 ; i < totalPoints ; ++i)
				{
					var spawn_center = new Vector2(transform.position.x, transform.position.y);
					Vector2 pos = spawn_center + Vector2.right * Mathf.Cos(angle) * dist + Vector2.up * Mathf.Sin(angle) * dist;
					
					Vector3 newPos = new Vector3(pos.x, pos.y, 0);
					
					// Points above the top of the camera zone (center y plus half its height) are
					// skipped.
					if(newPos.y < limitYMax)
					{
						string new_spawn_info = spawn_info + "||" + newPos.ToString();
						
						PoolManager.GetPoolFX( new SpawnInfo(new_spawn_info) );
					}
					
					angle += angle_section;
				}
				break;
			}
			// Variant 0 makes one flame column on the facing side. Variants 1 to 3 make a mirrored
			// pair, spaced dist_0, then dist_0+dist_1 raised half a spacing, then
			// dist_0+dist_1+dist_2 from the character.
			case "FX/special_fire":
			{
				//ESPECIFICO PARA FUEGO
				float dist_between_fire = _model.GetFloat("special_fire_dist_btw_fires");
				float init_displacement = 0;
				float wait_between_fires = _model.GetFloat("special_fire_wait_btw_fires");
				float dist = _model.GetFloat("special_fire_dist_0");
				
				
				if(type == 2)
				{
					init_displacement = dist_between_fire/2;
					dist += _model.GetFloat("special_fire_dist_1");
				}
				else if(type == 3)
				{
					dist += _model.GetFloat("special_fire_dist_1");
					dist += _model.GetFloat("special_fire_dist_2");
				}
				// Only variant 0 is flipped by facing, since the other variants already spawn on
				// both sides.
				if(type == 0 && _skel.isMirror)
				{
					dist = -dist;
				}
				
				float fx_duration = _model.GetFloat("special_fire_duration");
				
				switch(type)
				{
				case 0:
				{
					Vector3 init_pos_fire = new Vector3(transform.position.x + (dist), transform.position.y , 0);
					
					//LIMITS
					float limitYMax = cam_zone.y + cam_zone.height/2 + 0.2f;
					// The limits reach 0.2 above and 0.5 below the camera zone.
					float limitYMin = cam_zone.y - cam_zone.height/2 - 0.5f;
					
					string new_spawn_info = spawn_info + "||" + init_pos_fire.ToString();
					
					GameObject new_fx = PoolManager.GetPoolFX( new SpawnInfo(new_spawn_info) );
					new_fx.GetComponent<FX>().SetFxDuration(fx_duration);
					new_fx.GetComponent<ActionAttack>().SetAttackDuration("special_fire" , fx_duration);
					
					// Each wait adds a flame one spacing further up and down. With spacing 1, a
					// start at y 0 and limits -2.5..1.5, flames appear at 0, at ±1, then only at
					// -2, and the loop ends.
					yield return new WaitForSeconds(wait_between_fires);
					float pos_y = dist_between_fire;
					
					bool loop = true;
					while(loop)
					{
						if((init_pos_fire.y + pos_y <= limitYMax))
						{
							Vector3 new_pos = init_pos_fire + (pos_y * Vector3.up);
							
							new_spawn_info = string.Empty;
							new_spawn_info = spawn_info + "||" + new_pos.ToString();
							
							new_fx = PoolManager.GetPoolFX( new SpawnInfo(new_spawn_info) );
							new_fx.GetComponent<FX>().SetFxDuration(fx_duration);
							new_fx.GetComponent<ActionAttack>().SetAttackDuration("special_fire" , fx_duration);
						}
						
						if((init_pos_fire.y - pos_y >= limitYMin))
						{
							Vector3 new_pos = init_pos_fire + (-pos_y * Vector3.up);
							
							new_spawn_info = string.Empty;
							new_spawn_info = spawn_info + "||" + new_pos.ToString();
							
							new_fx = PoolManager.GetPoolFX( new SpawnInfo(new_spawn_info) );
							new_fx.GetComponent<FX>().SetFxDuration(fx_duration);
							new_fx.GetComponent<ActionAttack>().SetAttackDuration("special_fire" , fx_duration);
						}
						
						yield return new WaitForSeconds(wait_between_fires);
						pos_y += dist_between_fire;
						
						// The loop goes on while either direction still fits, so each side stops
						// on its own.
						loop = ((init_pos_fire.y + pos_y <= limitYMax) || (init_pos_fire.y - pos_y >= limitYMin));
					}
					break;
				}
				case 1:
				case 2:
				case 3:
				{
					Vector3 init_pos_fire_rt = new Vector3(transform.position.x + (dist), transform.position.y + init_displacement , 0);
					Vector3 init_pos_fire_lt= new Vector3(transform.position.x - (dist), transform.position.y + init_displacement , 0);
					
					//LIMITS
					float limitYMax = cam_zone.y + cam_zone.height/2 + 0.2f;
					float limitYMin = cam_zone.y - cam_zone.height/2 - 0.5f;
					
					string new_spawn_info = spawn_info + "||" + init_pos_fire_rt.ToString();
					
					GameObject new_fx = PoolManager.GetPoolFX( new SpawnInfo(new_spawn_info) );
					new_fx.GetComponent<FX>().SetFxDuration(fx_duration);
					new_fx.GetComponent<ActionAttack>().SetAttackDuration("special_fire" , fx_duration);
					
					new_spawn_info = string.Empty;
					new_spawn_info = spawn_info + "||" + init_pos_fire_lt.ToString();
					
					new_fx = PoolManager.GetPoolFX( new SpawnInfo(new_spawn_info) );
					new_fx.GetComponent<FX>().SetFxDuration(fx_duration);
					new_fx.GetComponent<ActionAttack>().SetAttackDuration("special_fire" , fx_duration);
					
					yield return new WaitForSeconds(wait_between_fires);
					float pos_y = dist_between_fire;
					
					bool loop = true;
					while(loop)
					{
						if((init_pos_fire_rt.y + pos_y <= limitYMax))
						{
							Vector3 new_pos = init_pos_fire_rt + (pos_y * Vector3.up);
							
							new_spawn_info = string.Empty;
							new_spawn_info = spawn_info + "||" + new_pos.ToString();
							
							new_fx = PoolManager.GetPoolFX( new SpawnInfo(new_spawn_info) );
							new_fx.GetComponent<FX>().SetFxDuration(fx_duration);
							new_fx.GetComponent<ActionAttack>().SetAttackDuration("special_fire" , fx_duration);
							
							new_pos = init_pos_fire_lt + (pos_y * Vector3.up);
							
							new_spawn_info = string.Empty;
							new_spawn_info = spawn_info + "||" + new_pos.ToString();
							
							new_fx = PoolManager.GetPoolFX( new SpawnInfo(new_spawn_info) );
							new_fx.GetComponent<FX>().SetFxDuration(fx_duration);
							new_fx.GetComponent<ActionAttack>().SetAttackDuration("special_fire" , fx_duration);
						}
						
						// The left and right columns share the same y, so this check holds for
						// both.
						if((init_pos_fire_lt.y - pos_y >= limitYMin))
						{
							Vector3 new_pos = init_pos_fire_rt + (-pos_y * Vector3.up);
							
							new_spawn_info = string.Empty;
							new_spawn_info = spawn_info + "||" + new_pos.ToString();
							
							new_fx = PoolManager.GetPoolFX( new SpawnInfo(new_spawn_info) );
							new_fx.GetComponent<FX>().SetFxDuration(fx_duration);
							new_fx.GetComponent<ActionAttack>().SetAttackDuration("special_fire" , fx_duration);
							
							new_pos = init_pos_fire_lt + (-pos_y * Vector3.up);
							
							new_spawn_info = string.Empty;
							new_spawn_info = spawn_info + "||" + new_pos.ToString();
							
							new_fx = PoolManager.GetPoolFX( new SpawnInfo(new_spawn_info) );
							new_fx.GetComponent<FX>().SetFxDuration(fx_duration);
							new_fx.GetComponent<ActionAttack>().SetAttackDuration("special_fire" , fx_duration);
						}
						
						yield return new WaitForSeconds(wait_between_fires);
						pos_y += dist_between_fire;
						
						loop = ((init_pos_fire_rt.y + pos_y <= limitYMax) || (init_pos_fire_rt.y - pos_y >= limitYMin));
					}
					break;
				}
				
				}
				
				break;
			}
		}
	}
	
	public void Invencible()
	{
		fx_invencible_count++;
		_model.SetFlag("is_invencible", true);
	}
	public void NoInvencible()
	{
		fx_invencible_count--;
		if(fx_invencible_count <= 0)
		{
			_model.SetFlag("is_invencible", false);
		}
	}
	/// <summary>
	/// Copies the other object's multiplier; EndIncreaseForce resets it to 1, so effects don't
	/// stack.
	/// </summary>
	public void IncreaseForce( GameObject _go )
	{
		_model.SetFloat( "hit_multiplier" , _go.GetComponent<ModelInfo>().GetFloat( "multiplier" ) );
	}
	public void EndIncreaseForce( GameObject _go )
	{
		_model.SetFloat( "hit_multiplier" , 1 );
	}
	public void DoKi( GameObject _go )
	{
		fx_invencible_count++;
		// Heals by the amount this model stores under the other object's name plus
		// ".recover_health", and counts toward the same invincibility as Invencible.
		gameObject.GetComponent<ActionDamage>().UpdateHealth( _model.GetFloat(_go.name + ".recover_health") );
		_model.SetFlag("is_invencible", true);
	}
	public void EndKi( GameObject _go )
	{
		fx_invencible_count--;
		if(fx_invencible_count <= 0)
		{
			_model.SetFlag("is_invencible", false);
		}
	}
	/// <summary>
	/// Sets all six special charges on the global player model to 1, whichever character calls it;
	/// the argument is not read.
	/// </summary>
	public void RestartCoolDownSpAtt( GameObject _go )
	{
		LevelManager.game_player_model.SetFloat("special_kame_charge", 1);
		LevelManager.game_player_model.SetFloat("special_ki_charge", 1);
		LevelManager.game_player_model.SetFloat("special_rain_charge", 1);
		LevelManager.game_player_model.SetFloat("special_breads_charge", 1);
		LevelManager.game_player_model.SetFloat("special_explosion_charge", 1);
		LevelManager.game_player_model.SetFloat("special_fire_charge", 1);
	}
	/// <summary>
	/// Cumulative probability table rebuilt by the FX/items pattern on each run.
	/// </summary>
	private List<ItemData> items_prob_list = new List<ItemData>();
	public class ItemData
	{
		/// <summary>
		/// Either a resource path or the markers "weapons" or "coins", which are resolved when an
		/// item is drawn.
		/// </summary>
		public string resource_name;
		/// <summary>
		/// A cumulative upper bound between 0 and 1, not this type's own share.
		/// </summary>
		public float prob;
	}
}
