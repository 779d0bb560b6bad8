/*
 * Records which character's ModelInfo owns the weapon and its config string.
 */
using UnityEngine;

public class HeroWeapon : MonoBehaviour
{
	public ModelInfo ownerModel;
	public string config;

	public void EquipWeapon(ModelInfo owner_model, string weapon_config)
	{
		ownerModel = owner_model;
		config = weapon_config;
	}
}
