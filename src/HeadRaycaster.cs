using UnityEngine;

using UnityEngine.UI;

 

/// <summary>
/// Rebuilds a ray from this transform every frame so other scripts read the current look direction.
/// </summary>
public class HeadRaycaster : MonoBehaviour

{

    [HideInInspector] public RaycastHit hit;  // The hit object

    [HideInInspector] public Ray head_ray;  // The raycast

    public bool debugRay = true;

 

    // Start is called before the first frame update

    void Start()

    {

 

    }

 

    // Update is called once per frame

    void Update()

    {

        // Make a raycast

        head_ray = new Ray(transform.position, transform.forward);

 

        // Draw a debug ray

        if (debugRay)

            Debug.DrawRay(transform.position, transform.forward, Color.black, 1.0f);

    }

}
