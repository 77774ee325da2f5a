/*
 * Advances the tutorial once, when an object whose name contains "pear" in any letter case enters
 * while the tutorial is at state 1.
 */
using UnityEngine;

public class FruitStandHandler : MonoBehaviour
{
    TutorialEvents events;
    private bool triggered;
    void Start(){
        events = GameObject.Find("EventSystem").GetComponent<TutorialEvents>();
    }

    void OnTriggerEnter(Collider other) {
        if (!triggered && other.transform.name.ToLower().Contains("pear") &&
            events.CurrentState == 1) {
            triggered = true;
            events.AdvanceState();
        }
    }
}
