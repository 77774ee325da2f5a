/*
 * Each frame, adds the forward-movement input from InputManager, multiplied by
 * translateSensitivity, to TempCarryDistance on the PickUpObject attached to this object.
 */
using UnityEngine;

public class TranslateObject : MonoBehaviour
{
    public float translateSensitivity = 3.0f;


    // Update is called once per frame
    void Update()
    {
        float translateValue = InputManager.GetObjectForwardMovement();

        // The amount added is per frame and is not scaled by elapsed time.
        GetComponent<PickUpObject>().TempCarryDistance += translateValue * translateSensitivity;

    }
}
