using UnityEngine;

public class CameraAdaptable : MonoBehaviour
{
	public static Transform cam_t;
	// Width and height of the view in world units.
	public static Vector2 cam_size;

	void Awake()
	{
		Camera cam = GetComponent<Camera>();
		cam_t = transform;
		float height = cam.orthographicSize * 2;
		cam_size = new Vector2(height * cam.aspect, height);
	}
}
