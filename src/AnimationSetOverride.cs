using UnityEngine;

public class AnimationSetOverride : MonoBehaviour
{
	public AnimatorOverrideController overrideSet;

	// Lays the override set over whatever controller the Animator has now.
	public void RedoOverride()
	{
		if(!overrideSet)
			return;

		Animator animator = GetComponent<Animator>();
		overrideSet.runtimeAnimatorController = animator.runtimeAnimatorController;
		animator.runtimeAnimatorController = overrideSet;
	}
}
