/*
 * Shows the player the gate for a fixed time. MoveToGate saves the player pose, moves the player
 * to a fixed viewpoint facing the gate, freezes both controllers and shows the gate platform.
 * FixedUpdate counts physics steps and, after GateLookMax of them, puts everything back.
 */
using UnityEngine;


public class LookAtGate : MonoBehaviour {

	public GameObject Gate;
	public GameObject GatePlatform;

	private Quaternion OriginalRotation;
	private Quaternion OriginalHeadRotation;
	private Vector3 OriginalLocation;
	Vector3 GateViewLocation = new Vector3(41.958f, 2.229f, -122.684f);
	GameObject PlayerHead;
	int GateLookCounter = 0;
	/// <summary>
	/// Counted in FixedUpdate steps; at Unity's default 0.02 s step, 500 steps last 10 seconds.
	/// </summary>
	int GateLookMax = 500;
	bool LookingAtGate = false;

	// Use this for initialization
	void Start () {
		PlayerHead = GameObject.Find ("Head");
	}
		
	// Update is called once per frame
	void Update () {
		

	}

	public void MoveToGate() {
		LookingAtGate = true;
		GateLookCounter = 0;
		OriginalLocation = transform.position;
		OriginalRotation = transform.rotation;
		// The head is aimed at the gate too, so its rotation is saved separately.
		OriginalHeadRotation = PlayerHead.transform.rotation;

		transform.position = GateViewLocation;
		transform.LookAt (Gate.transform);
		PlayerHead.transform.LookAt (Gate.transform);

		GetComponent<VRController> ().FreezeAllMovement = true;
		GetComponent<FPNonVRController> ().FreezeAllMovement = true;

		GatePlatform.SetActive (true);
	}

	void FixedUpdate() {
		if (LookingAtGate) {
			if (GateLookCounter < GateLookMax) {
				GateLookCounter++;
			} else {
				LookingAtGate = false;
				transform.SetPositionAndRotation (OriginalLocation, OriginalRotation);
				// The head keeps its current position; only its rotation is restored.
				PlayerHead.transform.SetPositionAndRotation (PlayerHead.transform.position, OriginalHeadRotation);
				GetComponent<VRController> ().FreezeAllMovement = false;
				GetComponent<FPNonVRController> ().FreezeAllMovement = false;
				GatePlatform.SetActive (false);
			}
		}
	}


}
