using UnityEngine;

/// <summary>
/// Forwards any interactable object touching the lever to the parent lever controller.
/// </summary>
public class LeverCollideHandler : MonoBehaviour
{
    private LeverController Controller;

    // Start is called before the first frame update
    void Start()
    {
        // The controller sits on a parent object, so this collider must be a child of it.
        Controller = GetComponentInParent<LeverController>();
    }

    // When other, interactable object enters the lever collider, the lever is pulled
    void OnTriggerEnter(Collider other) {
        if(other.tag == "Interactable")
        {
            Controller.TurnLever();
        }
    }
}
