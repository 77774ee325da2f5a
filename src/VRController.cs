/*
 * Moves and turns a player rig from InputManager axes, steering by the head's rotation. Update
 * handles walking, sprint toggling and either stepped or smooth turning. FixedUpdate adds gravity
 * and jumps to the Rigidbody's velocity, with isGrounded set by trigger contact and cleared only
 * by a jump.
 */
using UnityEngine;

public class VRController : MonoBehaviour 
{
	public bool active = true;
	public bool walking = false;
	public GameObject vrHead;
	public bool FreezeHeadRotation = false;
	public bool FreezeAllMovement = false;
	/// <summary>
	/// Static, so the sprint toggle is shared by every instance.
	/// </summary>
	private static bool sprinting = false;


	public bool SharpRotation = true;
	public bool horizontalMovement = true;

	[HideInInspector]
	public bool isGrounded;

	public float runSpeed = 5f;
	public float walkSpeed = 3f;
	public float controllerSensitivity = 4f;
	public int rotateDelay = 10;
	public int rotateAngle = 30;

	private float forward;
	private float rotX;
	private float jumpGravity = 14f;
	public float jumpForce = 60f;
	private int internalRotateTimer = 0;

	private Quaternion originalHeadRotation;

	void Start()
	{
		// Without a head the controller stays inactive, and Update and FixedUpdate do nothing.
		if (vrHead == null)
		{
			active = false;
		}
		else
		{
			originalHeadRotation = vrHead.transform.rotation;
		}

		// Read off VR controller smooth rotation
		SharpRotation = !GameSettings.SmoothRotationOn;
		print("Smooth rotation ON: " + !SharpRotation);
	}

    void OnTriggerStay(Collider other){
        if(other.tag != "NVR" && other.tag != "WorldBoundary" && !other.isTrigger){
            isGrounded = true;
        }
    }

	void Update()
	{
		if (active && !FreezeAllMovement)
		{
			float currentWalkSpeed = walkSpeed;

			if(InputManager.GetSprintBtnPressed()) sprinting = !sprinting;
			// Sprinting is toggled by the button and cancelled whenever both movement axes read
			// exactly zero.
			if(InputManager.GetPlayerForwardMovement() == 0 && InputManager.GetPlayerSidewaysMovement() == 0) sprinting = false;

			if(sprinting) currentWalkSpeed = runSpeed;

			forward = InputManager.GetPlayerForwardMovement() * currentWalkSpeed;
			rotX = InputManager.GetPlayerHorizontalLook() * controllerSensitivity;
			
			Vector3 movement = new Vector3(0, 0, forward);
			
			if (horizontalMovement)
				movement.x = (InputManager.GetPlayerSidewaysMovement() * currentWalkSpeed);
			
			// Turning the local movement by the head's rotation makes forward follow where the
			// player looks.
			movement = vrHead.transform.rotation * movement;

			if (walking) transform.position += movement * Time.deltaTime;
			
			if (SharpRotation)
			{
				//reset sharp rotate on no input
				if (rotX < 0.2 && rotX > -0.2)
				{
					internalRotateTimer = 0;
				}
				// Factors in the delay between rotations 
				if (internalRotateTimer != 0)
				{
					internalRotateTimer--;

				}
				else if(rotX > .9 || rotX < -.9){ //if multiple inputs come in after delay, timer is reset and rotation sequence begins
					// Example: with sensitivity 4, a look input of 0.25 gives rotX 1.0, so the rig
					// turns 30 degrees and waits 10 frames. Letting the input fall under 0.05
					// (rotX under 0.2) clears the wait at once.
					internalRotateTimer = rotateDelay;
					SharpRotate(rotX);
				}

			}
			else
			{
				transform.Rotate(0, rotX, 0);
			}

			if (FreezeHeadRotation) vrHead.transform.rotation = originalHeadRotation;
		}
	}

	void FixedUpdate()
	{
		if(active && !FreezeAllMovement){
		Vector3 velocityChange = Vector3.zero;

		if(isGrounded){
			velocityChange = new Vector3(0, -jumpGravity * Time.deltaTime, 0);

			if(InputManager.GetJumpBtnPressed()){
                isGrounded = false;
				// The jump force is later scaled by the step time; for example, 60 × 0.02 s adds
				// 1.2 to vertical speed in one step.
				velocityChange = new Vector3(0, jumpForce, 0);
            }
		}
		else{
			velocityChange -= new Vector3(0, jumpGravity * Time.deltaTime, 0);
		}

		GetComponent<Rigidbody>().velocity += velocityChange * Time.deltaTime;
		}
	}

	private void SharpRotate(float rotX)
	{
		if (rotX > 0.9)
			transform.Rotate(0, rotateAngle, 0);
		else if (rotX < -0.9)
			transform.Rotate(0, -rotateAngle, 0);
	}

	public void ToggleSharpRotation()
	{
		SharpRotation = !SharpRotation;
	}
}
