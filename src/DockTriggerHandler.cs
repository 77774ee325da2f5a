/*
 * Watches the tutorial dock for objects named tutrock, tutrock2 and tutlog. Each one sets its own
 * flag when it enters, and no flag is ever cleared. Once all three flags are set and the tutorial
 * is in state 2, Update advances the state and deactivates this object, so the advance happens
 * only once.
 */
using UnityEngine;

public class DockTriggerHandler : MonoBehaviour
{
    private bool isRockOneHere;
    private bool isRockTwoHere;
    private bool isLogHere;
    private TutorialEvents events;

    public void OnTriggerEnter(Collider other) //for tutorial dock
    {
        if (other.gameObject.name == "tutrock2")
        {
            isRockTwoHere = true;
        }
        else if (other.gameObject.name == "tutrock")
        {
            isRockOneHere = true;
        }
        else if (other.gameObject.name == "tutlog")
        {
            isLogHere = true;
        }

    }

    void Start()
    {
        events = GameObject.Find("EventSystem").GetComponent<TutorialEvents>();
    }

    void Update()
    {
        if (isLogHere && isRockOneHere && isRockTwoHere && events.CurrentState == 2)
        {
            events.AdvanceState();
            this.gameObject.SetActive(false);
        }
    }
}
