/*
 * Lets the player pull a lever by clicking while the lever is highlighted. Once toggled, the lever
 * turns 5 degrees per frame about its forward axis until it is 60 degrees from its start rotation.
 * LightHouseController reads LeverToggled.
 */
using UnityEngine;

public class LeverController : MonoBehaviour {

    public GameObject LeverObject;

    [HideInInspector] public bool LeverToggled;

    public float MinDistanceToTurn = 7f;

    private GameObject Player;

    private Quaternion LeverOriginalRotation;

    private HighlightTargetedObject PlayerHighlightScript;

    // Use this for initialization
    void Start () {

        LeverOriginalRotation = transform.rotation;
        // The player is found by name; its HighlightTargetedObject tells which object the player
        // is aiming at.
        Player = GameObject.Find("NVRPlayer");

        PlayerHighlightScript = Player.GetComponent<HighlightTargetedObject>();


    }
	
	// Update is called once per frame
	void Update () {

        // if mouse down, and player looking at lever
        if(InputManager.GetLeftMousePressed())
        {
            if(PlayerHighlightScript.HighlightedObject != null && PlayerHighlightScript.HighlightedObject.Equals(LeverObject))
            {
                TurnLever();
            }
        }




        float LeverAngle = Quaternion.Angle(LeverOriginalRotation, transform.rotation);



        // The angle is measured from the start rotation, so after 12 frames of 5 degrees it
        // reaches 60 and the turning stops; nothing here clears LeverToggled.
        if(LeverToggled && (LeverAngle < 60f) )
        {

            transform.Rotate(Vector3.forward * 5f);
        }


    }

    public void TurnLever()
    {
        // Pulling the lever hides its second child object.
        transform.GetChild(1).gameObject.SetActive(false);
        LeverToggled = true;
    }



}
