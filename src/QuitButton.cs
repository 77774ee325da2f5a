/*
 * Quits the application when the player aims at this object and clicks, using PlayerRaycast's hit
 * object instead of UI events.
 */
using UnityEngine;

public class QuitButton : MonoBehaviour
{
    PlayerRaycast PlayerRc;

    // Use this for initialization
    void Start()
    {
        PlayerRc = GameObject.FindWithTag("Player").GetComponent(typeof(PlayerRaycast)) as PlayerRaycast;
    }

    // Update is called once per frame
    void Update()
    {
        bool MouseHoveredButton = PlayerRc.ObjectInSight != null &&
            PlayerRc.ObjectInSight.Equals(gameObject);

        if (MouseHoveredButton && InputManager.GetLeftMousePressedDown())
        {
            // Application.Quit does nothing inside the Unity editor.
            Application.Quit();
        }
    }
}
