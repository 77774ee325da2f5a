/*
 * Completes the forest area when four objects with the exact names "ruins hat" to "ruins hat3" are
 * inside this trigger at once.
 */
using UnityEngine;

public class RuinsTriggerHandler : MonoBehaviour
{
    private bool box1;
    private bool box2;
    private bool box3;
    private bool box4;
    private WorldEvents events;

    private void OnTriggerEnter(Collider other) {
        if(other.name == "ruins hat") {
            box1 = true;
        } else if(other.name == "ruins hat1") {
            box2 = true;
        } else if(other.name == "ruins hat2") {
            box3 = true;
        } else if(other.name == "ruins hat3") {
            box4 = true;
        }
    }

    /// <summary>
    /// Leaving clears the flag, so every object must still be in place in the same frame for Update
    /// to see all four.
    /// </summary>
    void OnTriggerExit(Collider other) {
        if(other.name == "ruins hat") {
            box1 = false;
        } else if(other.name == "ruins hat1") {
            box2 = false;
        } else if(other.name == "ruins hat2") {
            box3 = false;
        } else if(other.name == "ruins hat3") {
            box4 = false;
        }
    }

    void Start() {
        events = GameObject.Find("EventSystem").GetComponent<WorldEvents>();
    }

    void Update() {
        if(box1 && box2 && box3 && box4) {
            events.CompleteForest();

            Debug.Log("Forest Complete!");
            // Deactivating this object stops Update, so CompleteForest is called only once.
            this.gameObject.SetActive(false);
        }
    }
}
