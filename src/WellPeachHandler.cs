/*
 * Plays the talking peach's text each time a Player-tagged object enters, if the peach has a
 * TextHandler.
 */
using UnityEngine;

public class WellPeachHandler : MonoBehaviour
{
    public GameObject TalkingPeach;


    void OnTriggerEnter(Collider other){
        if(other.tag == "Player" && TalkingPeach.GetComponentInChildren<TextHandler>()){
            TalkingPeach.GetComponentInChildren<TextHandler>().Play();
        }
    }
}
