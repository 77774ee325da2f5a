using UnityEngine;

public class FacingText : MonoBehaviour
{
    public GameObject SpeakingObject;
    public float heightOffset;

    // Use this for initialization
    void Start ()
    {
    	
    }
    
    // Update is called once per frame
    void Update ()
    {
        // Follows SpeakingObject at heightOffset above it, then turns to face the main camera,
        // which must exist.
        gameObject.transform.position = SpeakingObject.transform.position + new Vector3(0, heightOffset, 0);
        Quaternion rot = gameObject.transform.rotation;
        gameObject.transform.LookAt(Camera.main.transform);
    }
}
