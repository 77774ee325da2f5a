using UnityEngine;

/// <summary>
/// Finishes the last tutorial step when the player walks in during state 5.
/// </summary>
public class TutorialDoneTrigger : MonoBehaviour
{
    TutorialEvents Events;
    // Start is called before the first frame update
    void Start()
    {
        Events = GameObject.Find("EventSystem").GetComponent<TutorialEvents>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter(Collider go)
    {
        // The state check keeps early entries from skipping unfinished tutorial steps.
        if(go.tag == "Player" && Events.CurrentState == 5)
        {
            Events.AdvanceState();
        }
    }
}
