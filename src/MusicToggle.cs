/*
 * Clicking the toggle while aiming at it flips a local mute flag, shows it on the UI Toggle, and,
 * if an AudioController object exists, tells it to toggle the music.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicToggle : MonoBehaviour
{
    /// <summary>
    /// Starts false and changes only here, so the checkbox follows the clicks made on it.
    /// </summary>
    bool MusicMuted;
    PlayerRaycast PlayerRc;
    AudioController Audio;

    // Use this for initialization
    void Start()
    {
        PlayerRc = GameObject.FindWithTag("Player").GetComponent(typeof(PlayerRaycast)) as PlayerRaycast;

        GameObject AudioController = GameObject.Find("AudioController");

        if (AudioController) {
            // The local variable is named AudioController, so global:: is needed to name the
            // component type.
            Audio = AudioController.GetComponent<global::AudioController>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        bool MouseHoveredToggle = PlayerRc.ObjectInSight != null &&
            PlayerRc.ObjectInSight.Equals(gameObject);

        if (MouseHoveredToggle && InputManager.GetLeftMousePressedDown())
        {
            ToggleMusic();
        }
    }

    void ToggleMusic() {
        MusicMuted = !MusicMuted;
        GetComponent<Toggle>().isOn = MusicMuted;
        if (Audio) {
            Audio.ToggleMusic();
        }
    }
}
