/*
 * Advances the tutorial when an object whose name contains "pear", in any case, enters this
 * trigger while TutorialEvents is in state 2.
 */
using UnityEngine;

public class BoxHandler2 : MonoBehaviour
{
    private TutorialEvents Events;

    // Start is called before the first frame update
    void Start()
    {
        Events = GameObject.Find("EventSystem").GetComponent<TutorialEvents>();
        
    }

    private void OnTriggerEnter(Collider other)
    {

        if(other.gameObject.name.ToLower().Contains("pear") && Events.CurrentState == 2)
        {
            Events.AdvanceState();
        }
    }
}
