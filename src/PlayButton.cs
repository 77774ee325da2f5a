/*
 * Menu button driven by the view raycast: clicking it while aiming at it toggles the pause menu.
 * With BoatScene set, it first stops all sound events and loads the "Island" scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayButton : MonoBehaviour
{
    PlayerRaycast PlayerRc;
    public bool BoatScene;

    [HideInInspector] public MenuController Menu;

    // Use this for initialization
    void Start()
    {
        PlayerRc = GameObject.FindWithTag("Player").GetComponent(typeof(PlayerRaycast)) as PlayerRaycast;
        Menu = GameObject.Find("MenuController").GetComponent<MenuController>();
    }

    // Update is called once per frame
    void Update()
    {
        bool MouseHoveredButton = PlayerRc.ObjectInSight != null &&
            PlayerRc.ObjectInSight.Equals(gameObject);

        if (MouseHoveredButton && InputManager.GetLeftMousePressedDown())
        {
            if (BoatScene) {
                AkSoundEngine.StopAll();
                SceneManager.LoadScene("Island");
            }
            // Runs in both cases, after the scene load has been requested.
            Menu.TogglePauseMenu();
        }
    }
}
