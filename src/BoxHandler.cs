using UnityEngine;
using UnityEngine.UI;

public class BoxHandler : MonoBehaviour
{

    TutorialEvents events;
    // Start is called before the first frame update
    void Start()
    {
        // Needs an object named "EventSystem" carrying TutorialEvents, or later triggers fail.
        events = GameObject.Find("EventSystem").GetComponent<TutorialEvents>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Interactable")
        {
            // Only the box-opening step (state 1) advances; an interactable entering in any other
            // state is ignored.
            if (events.CurrentState == 1)
            {//opening the box
                events.AdvanceState();
            }
        }
    }
}
