using UnityEngine;
using System.Collections.Generic;

public class ActionAttack : MonoBehaviour
{
	// Seconds that each named attack lasts.
	public Dictionary<string, float> attackDurations = new Dictionary<string, float>();

	public void SetAttackDuration(string attack, float seconds)
	{
		attackDurations[attack] = seconds;
	}
}
