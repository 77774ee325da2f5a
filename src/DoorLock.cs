/*
 * Opens a locked door when its assigned key hits it while turned mostly upside down; any other
 * collision while locked plays a fail sound.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class DoorLock : MonoBehaviour {

    private bool Locked = true;

    public DoorMovement Door;
    public GameObject DoorKey;
    private GateTriggerHandler gateTrigger;
    private TutorialEvents tutorial;

    // Use this for initialization
    void Start () {
        gateTrigger = GameObject.Find("GateTrigger").GetComponent<GateTriggerHandler>();
        tutorial = GameObject.Find("EventSystem").GetComponent<TutorialEvents>();
    }

    // Update is called once per frame
    void Update () {

    }

    void OnCollisionEnter(Collision collision)
    {
        // A dot product of the key's up vector with world down above 0.75 means the key is within
        // about 41 degrees of upside down.
        if ((collision.gameObject.Equals(DoorKey)) && Locked && (Vector3.Dot(collision.gameObject.transform.up, Vector3.down) > 0.75f))
        {
            // Glue links and the player's grip are released before the key is destroyed. Then the
            // gate collider is removed, the parent's first child is shown, the door opens, the
            // gate deer is lowered and the tutorial ends.
            GameObject.Find("NVRPlayer").GetComponent<GlueObject>().DetachAllObjects();
            GameObject.FindGameObjectWithTag("Player").GetComponent<PickUpObject>().DropObject();
            collision.gameObject.GetComponent<InteractableObject>().Detach();
            Destroy(collision.gameObject);
            Destroy(GameObject.Find("LighthouseGateCollider"));
            gameObject.transform.parent.gameObject.transform.GetChild(0).gameObject.SetActive(true);

            UnlockDoor();

            gateTrigger.GateDeerDown();

            tutorial.EndTutorial();
        }
        else if (Locked)
        {
            AkSoundEngine.PostEvent("Play_fail", gameObject);
        }

    }

    void UnlockDoor()
    {
        Door.Open();
    }

}
