/*
 * Follows the lever: when the lever is toggled and the light is off, it lights up, spawns the
 * lighthouse token and hides a hint box and a text box. The light turns off if the lever is not
 * toggled, unless ForceOn is set.
 */
using UnityEngine;

public class LightHouseController : MonoBehaviour {

    // Use this for initialization

    public GameObject Light;

    private WorldEvents events; 

	public LeverController LeverController;

    public bool ForceOn = false;
	void Start () {
        events = GameObject.Find("EventSystem").GetComponent<WorldEvents>();
	}
	
	// Update is called once per frame
	void Update () {

		// The light is then active, so this branch runs only once per activation.
		if (!Light.activeSelf && LeverController.LeverToggled) {

            Light.SetActive (true);
            events.SpawnLighthouseToken();
            GameObject.Find("HintBoxes").transform.GetChild(3).gameObject.SetActive(false);
            GameObject.Find("TextBoxes").transform.GetChild(6).gameObject.SetActive(false);
            Debug.Log("El bridge");
        } else if(Light.activeSelf && !LeverController.LeverToggled && !ForceOn){
            Light.SetActive(false);
        }
			
	}
}
