/*
 * Advances the tutorial's glue step once the objects named tutrock, tutrock2 and tutlog have all
 * entered this trigger.
 */
using UnityEngine;

public class TutorialGlueHandler : MonoBehaviour
{
    private bool isRockOneHere;
    private bool isRockTwoHere;
    private bool isLogHere;
    private TutorialEvents events;

    void Start(){
        events = GameObject.Find("EventSystem").GetComponent<TutorialEvents>();
    }

    // Marks which tutorial objects have entered the trigger box
    public void OnTriggerEnter(Collider other) {
        // Flags are never cleared on exit, so an object that entered once still counts after it
        // leaves.
        if(other.gameObject.name == "tutrock2"){ 
            isRockTwoHere = true;
        }
        else if(other.gameObject.name == "tutrock"){
            isRockOneHere = true;
        }
        else if(other.gameObject.name == "tutlog"){
            isLogHere = true;
        } 
    }

    void Update() {
        // Advances only in the glue step, state 4.
        if(isLogHere && isRockOneHere && isRockTwoHere && events.CurrentState == 4) {
            events.AdvanceState();
            // Deactivating stops Update, so the state advances only once.
            gameObject.SetActive(false);
        }
    }

}
