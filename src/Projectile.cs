/*
 * Records who threw a projectile and its direction, and puts it at the throw position.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
	public GameObject thrower;
	public Vector2 direction;

	public void Throw(GameObject _thrower, Vector3 position, Vector2 _direction)
	{
		thrower = _thrower;
		transform.position = position;
		direction = _direction;
	}
}
