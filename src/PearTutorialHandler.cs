using UnityEngine;

/// <summary>
/// Advances the tutorial once, the first frame the player is carrying this object.
/// </summary>
public class PearTutorialHandler : MonoBehaviour
{
    private bool PickedUp;
    private GameObject player;
    private TutorialEvents events;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("NVRPlayer");
        events = GameObject.Find("EventSystem").GetComponent<TutorialEvents>();
    }

    // Update is called once per frame
    void Update()
    {
        // Compared every frame; PickedUp stops it advancing the state more than once.
        if(!PickedUp && player.GetComponent<PickUpObject>().CarriedObject == gameObject)
        {
            PickedUp = true;
            events.AdvanceState();
        }
    }
}
