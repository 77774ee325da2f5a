using UnityEngine;

/// <summary>
/// Matches this mesh's rotation to the wheel collider every frame.
/// </summary>
public class WheelRotation : MonoBehaviour
{
    public WheelCollider wheel_collider;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 position;
        Quaternion rotation;
        // Only the rotation from the pose is used; the position is ignored.
        wheel_collider.GetWorldPose(out position, out rotation);
        transform.rotation = rotation;
    }
}
