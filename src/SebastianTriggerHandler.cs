/*
 * When the object named MBottle enters, this plays the trigger's child text and hides the bottle's
 * second child; every entrant's name is logged.
 */
using UnityEngine;

public class SebastianTriggerHandler : MonoBehaviour
{
    // play text when the bottle enters
    void OnTriggerEnter(Collider other) {
        Debug.Log(other.name);
        if(other.name == "MBottle"){
            Debug.Log("BottleFound!");
            GetComponentInChildren<TextHandler>().Play();
            other.gameObject.transform.GetChild(1).gameObject.SetActive(false);
        }
    }
}
