/*
 * Flips QuitModal between shown and hidden on each left-mouse press while the PlayerRaycast on the
 * Player-tagged object reports that this object is in sight.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleQuitModalButton : MonoBehaviour
{
    public GameObject QuitModal;

    private PlayerRaycast PlayerRc;
    void Start()
    {
        PlayerRc = GameObject.FindWithTag("Player").GetComponent<PlayerRaycast>();
    }

    void Update()
    {
        // confirm player is looking at object
        var isSeen = PlayerRc.ObjectInSight && PlayerRc.ObjectInSight.Equals(this.gameObject);

        if (isSeen && InputManager.GetLeftMousePressedDown())
        {
            QuitModal.SetActive(!QuitModal.activeSelf);
        }
    }
}
