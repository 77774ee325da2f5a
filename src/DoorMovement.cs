/*
 * Swings the door open once Open is called. Each frame it rotates one degree about its up axis
 * until the angle from its starting rotation reaches DoorRotationAngle, which takes 90 frames at
 * the default. It also hides DoorCollider if that is still active.
 */
using UnityEngine;

public class DoorMovement : MonoBehaviour
{
    private bool DoorOpen;
    public float DoorRotationAngle = 90.0f;
    public GameObject DoorCollider;
    private Quaternion OriginalRotation;

    // Use this for initialization
    void Start()
    {
        OriginalRotation = transform.rotation;
    }

    // Update is called once per frame
    void Update()
    {
        float Angle = Quaternion.Angle(OriginalRotation, transform.rotation);

        if (DoorOpen && Angle < DoorRotationAngle)
        {
            transform.Rotate(Vector3.up*1.0f );

            if (DoorCollider!= null&& DoorCollider.active)
            {
                DoorCollider.SetActive(false);
            }
            
        }

    }

    public void Open()
    {
        DoorOpen = true;
    }
}
