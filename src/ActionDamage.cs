/*
 * Changes the health value in the same object's ModelInfo by a signed amount.
 */
using UnityEngine;

public class ActionDamage : MonoBehaviour
{
	// Health stays between 0 and maxHealth.
	public void UpdateHealth(float amount)
	{
		ModelInfo model = GetComponent<ModelInfo>();
		float health = model.GetFloat("health") + amount;
		float max_health = model.GetFloat("maxHealth");
		// With maxHealth unset it reads 0, so every result becomes 0.
		if(health > max_health)
			health = max_health;
		if(health < 0)
			health = 0;
		model.SetFloat("health", health);
	}
}
