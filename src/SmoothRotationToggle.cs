/*
 * Provides a smooth-rotation toggle that the player clicks by looking at it. Start copies the
 * stored GameSettings value into the Toggle. Each left-mouse press while the player's raycast hits
 * this object flips the local flag, the Toggle display, the VRController rotation mode and
 * GameSettings together.
 */
using UnityEngine;
using UnityEngine.UI;

public class SmoothRotationToggle : MonoBehaviour
{
    private bool SmoothRotationOn;
    private PlayerRaycast PlayerRc;
    private VRController PlayerController;
    void Start()
    {
        var player = GameObject.FindWithTag("Player");
        PlayerRc = player.GetComponent<PlayerRaycast>();
        PlayerController = player.GetComponent<VRController>();


        // Read from the static GameSettings, so the displayed state matches the stored setting
        // when this object starts.
        SmoothRotationOn = GameSettings.SmoothRotationOn;
        this.GetComponent<Toggle>().isOn = SmoothRotationOn;

    }

    // Update is called once per frame
    void Update()
    {
        // confirm player is looking at object
        var isSeen = PlayerRc.ObjectInSight && PlayerRc.ObjectInSight.Equals(this.gameObject);

        if (isSeen && InputManager.GetLeftMousePressedDown())
        {
            ToggleSmoothRotation();
        }

    }


    private void ToggleSmoothRotation()
    {
        SmoothRotationOn = !SmoothRotationOn;
        //Toggle the display to the corresponding smooth rotation value
        this.GetComponent<Toggle>().isOn = SmoothRotationOn;
        PlayerController.ToggleSharpRotation();
        // Written back, so toggles created later start from the new value.
        GameSettings.SmoothRotationOn = SmoothRotationOn;
    }
}
