/*
 * Moves the character with a CharacterController from horizontal and vertical input, with jumping
 * and gravity.
 */
using TeamUtility.IO;

using UnityEngine;

public class PlayerMovement : MonoBehaviour 
{
    public float speed 		= 6.0f;
    public float jumpSpeed 	= 8.0f;
    public float gravity 	= 20.0f;

    private Vector3 moveDirection = Vector3.zero;
	
	void Update()
	{
		CharacterController controller = GetComponent<CharacterController>();
		if (controller.isGrounded)
		{
			moveDirection = new Vector3(InputManager.GetAxis("Horizontal"), 0, InputManager.GetAxis("Vertical"));
			moveDirection = transform.TransformDirection(moveDirection);
			moveDirection *= speed;
			
			if (InputManager.GetButton("Jump"))
			{
				moveDirection.y = jumpSpeed;
			}
		}
		// Input is read only on the ground, so a jump keeps its horizontal speed. With a jumpSpeed
		// of 8 and gravity of 20, the rise stops after 0.4 seconds.
		moveDirection.y -= gravity * Time.deltaTime;
		controller.Move(moveDirection * Time.deltaTime);
	}
}
