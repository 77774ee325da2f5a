/*
 * Moves a Player-tagged object that enters this trigger to five units above it, using its
 * controller's coroutine.
 */
using UnityEngine;

public class BoatRespawnTrigger : MonoBehaviour
{
	void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            Debug.Log("Respawning!");
			StartCoroutine(other.gameObject.GetComponent<FPNonVRController>().SetPosition(transform.position+new Vector3(0,5,0)));
        }
        
    }
}
