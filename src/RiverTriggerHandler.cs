/*
 * Advances the tutorial when the Player-tagged object enters this trigger while the tutorial is at
 * state 6.
 */
using UnityEngine;

public class RiverTriggerHandler : MonoBehaviour {

	TutorialEvents events;
	bool triggered = false;

	// Use this for initialization
	void Start () {
		events = GameObject.Find ("EventSystem").GetComponent<TutorialEvents>();
	}

	void OnTriggerEnter(Collider other) {

		// The state check means only the first entry at state 6 advances the tutorial.
		if (other.gameObject.tag == "Player" && events.CurrentState == 6)
		{
			triggered = true;
			events.AdvanceState ();
		}

	}
}
