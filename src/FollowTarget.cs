using UnityEngine;

public class FollowTarget : MonoBehaviour
{
	// y is the zone's vertical centre and height its extent.
	public Rect collisionZone;
}
