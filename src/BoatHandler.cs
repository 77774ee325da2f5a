using UnityEngine;

public class BoatHandler : MonoBehaviour
{
	public float BoatSpeed = .05f;
	private float totalRotation;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
        float angle = transform.rotation.eulerAngles.y;

        // Rebuilds the rotation about world up only, dropping any x or z tilt. BoatSpeed is in
        // degrees per second.
        transform.rotation = Quaternion.AngleAxis(angle + (Time.deltaTime * BoatSpeed), Vector3.up);

		totalRotation += Time.deltaTime*BoatSpeed;
		
	
	}
}
