/*
 * Shows the deer's lighthouse hint, the third child of TextBoxes, the first time the player enters
 * this trigger after the tutorial is complete; GateDeerDown hides that box.
 */
using UnityEngine;

public class GateTriggerHandler : MonoBehaviour
{
    private WorldEvents events;
    private bool triggered;

    // Start is called before the first frame update
    void Start() {
        events = GameObject.Find("EventSystem").GetComponent<WorldEvents>();
    }

    void OnTriggerEnter(Collider other) {
        if (!triggered && other.transform.tag == "Player" && events.TutorialComplete) {
            triggered = true;
            GateDeerUp();
        }
    }

    public void GateDeerUp() {
        GameObject textBox = GameObject.Find("TextBoxes").transform.GetChild(2).gameObject;
        textBox.SetActive(true);
        TextHandler peachText = textBox.GetComponentInChildren<TextHandler>();
        peachText.FilePath = "GameText/DeerHintLighthouse";
        peachText.Play();
    }
    
    public void GateDeerDown() {
        // Marking the trigger as used means a later entry will not show the hint again once it has
        // been dismissed.
        triggered = true;
        GameObject textBox = GameObject.Find("TextBoxes").transform.GetChild(2).gameObject;
        textBox.SetActive(false);
    }

}
