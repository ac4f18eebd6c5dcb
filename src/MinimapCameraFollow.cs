using UnityEngine;

public class MinimapCameraFollow : MonoBehaviour 
{
	public Transform Target;

	// Update is called once per frame
	void LateUpdate ()
	{
		// Follows the target on the ground plane only. The height stays fixed at 500 units.
		transform.position = new Vector3 (Target.position.x, 500, Target.position.z);
	}
}
