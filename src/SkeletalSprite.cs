/*
 * Wraps a skeleton's direct child of the given name in a SocketBone.
 */
using UnityEngine;

public class SkeletalSprite : MonoBehaviour
{
	// Set while the skeleton faces left.
	public bool isMirror;

	public SocketBone GetSocketBone(string bone_name)
	{
		SocketBone bone = new SocketBone();
		// With no such child, socket_t stays null.
		bone.socket_t = transform.FindChild(bone_name);
		return bone;
	}

	public class SocketBone
	{
		public Transform socket_t;
	}
}
