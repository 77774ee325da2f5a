/*
 * Restarts the player through its controller's ReSpawn coroutine, run on this component, whenever
 * a Player-tagged object enters.
 */
using UnityEngine;

public class RespawnTrigger : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            Debug.Log("Respawning!");
            StartCoroutine(other.gameObject.GetComponent<FPNonVRController>().ReSpawn());
        }
    }
}
