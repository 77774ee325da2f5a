/*
 * Waits PauseBeforeZoom fixed steps, then on each step moves a Time.deltaTime fraction of the way
 * toward an offset of -ZoomOutSpeed on x and +ZoomOutSpeed on z.
 */
using UnityEngine;

public class EndAnimationHandler : MonoBehaviour
{
    public GameObject ZenJuice;
    public float ZoomOutSpeed = .005f;
    public int PauseBeforeZoom = 500;

    private int PauseBeforeZoomCounter;
    
	// Use this for initialization
	void Start ()
	{
	
	}
	
    void FixedUpdate()
    {
        if (PauseBeforeZoomCounter < PauseBeforeZoom)
        {
            PauseBeforeZoomCounter++;
        }
        else
        {
            transform.position = Vector3.Lerp(transform.position, (transform.position - new Vector3(ZoomOutSpeed, 0, -ZoomOutSpeed)), Time.deltaTime * 1.0f);
        }
        
    }
}
