/*
 * Hides the assigned end credits object when a Player-tagged collider enters this trigger.
 */
using UnityEngine;

public class EndCreditsTriggerHandler : MonoBehaviour
{
    public GameObject EndCredits;
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            EndCredits.SetActive(false);
        }
    }
    
}
