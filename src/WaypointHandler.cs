using UnityEngine;

/// <summary>
/// Spins a waypoint and bobs it above where it started.
/// </summary>
public class WaypointHandler : MonoBehaviour
{
    public float RotationSpeed = 0.5f;
    public float BounceHeight = 10f;
    public float BounceSpeed = 0.5f;
    private float bounceCounter = 0f;
    private bool bounceUp = true;
    [HideInInspector]
    public Vector3 originalPos;

    // Start is called before the first frame update
    void Start()
    {
        // Saves a reference to the original position so the waypoint does not drift
        originalPos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // Updates rotation and bounce
        transform.Rotate(0, RotationSpeed, 0);

        // The counter moves back and forth between 0 and BounceHeight by BounceSpeed each frame;
        // with 0.5 and 10, about 20 frames each way.
        if(bounceUp){
            bounceCounter += BounceSpeed;
        }
        else{
            bounceCounter -= BounceSpeed;
        }

        if(bounceCounter <= 0){
            bounceUp = true;
        }
        else if(bounceCounter >= BounceHeight){
            bounceUp = false;
        }
        // Linear interpolation is used to ensure smooth animation
        transform.position = Vector3.Lerp(transform.position, new Vector3(originalPos.x, originalPos.y + bounceCounter, originalPos.z), Time.deltaTime * 0.5f);
    }
}
