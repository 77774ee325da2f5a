/*
 * At night, turns on the child beam and spins this object about world up; by day, it turns the
 * beam off. The showLight flag records the beam state, so SetActive is called only when that state
 * changes.
 */
using UnityEngine;

public class SpinningLight : MonoBehaviour
{
    private int rotation = 0;
    private bool showLight = false;
    private GameObject lightbeam;
    private DayNightCycle cycle;

    // Start is called before the first frame update
    void Start()
    {
        cycle = GameObject.Find("EventSystem").GetComponent<DayNightCycle>();
        lightbeam = this.transform.GetChild(0).gameObject;

    }

    // Update is called once per frame
    void Update()
    {
        if (cycle.isNight)
        {
            if (!showLight)
            {
                showLight = true;
                lightbeam.SetActive(showLight);
            }
            // Grows by one degree per frame with no wrap, so the spin rate depends on frame rate.
            rotation++;
            var newRotation = Quaternion.AngleAxis(rotation, Vector3.up);
            // Moves 5% of the way to the target on each frame, so the light trails the growing
            // angle.
            transform.rotation = Quaternion.Slerp(transform.rotation, newRotation, 0.05f);
        } else if(showLight)
        {
            showLight = false; 
            lightbeam.SetActive(showLight);
        }
    }
}
