using UnityEngine;

public class CartController : MonoBehaviour
{
	// Use this for initialization
    public float centerOfMassZ = 5.0f;

    void Start ()
	{
        // Shifts the centre of mass along local z by centerOfMassZ. This runs once, so later edits
        // to centerOfMassZ have no effect.
        GetComponent<Rigidbody>().centerOfMass = new Vector3(GetComponent<Rigidbody>().centerOfMass.x, GetComponent<Rigidbody>().centerOfMass.y, GetComponent<Rigidbody>().centerOfMass.z + centerOfMassZ);
	}

	// Update is called once per frame
	void Update ()
	{

	}
}
