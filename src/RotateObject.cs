/*
 * On each physics step, rotates whatever the PickUpObject on this object is carrying, following
 * the rotate inputs from InputManager. Pitch axes are built from the forward vector of the Head
 * object, and yaw uses world up or down. Roll uses the forward vector itself. If several inputs
 * are held at once, several rotations are applied in the same step. InteractableObject.Rotate on
 * the carried object does the actual turning.
 */
using UnityEngine;

public class RotateObject : MonoBehaviour
{
    public float RotationVelocity = 1.2f;
  

    // Start is called before the first frame update
    void Start()
    {

    }


    void FixedUpdate()
    {

        // Requires a PickUpObject on this GameObject; when CarriedObject is null, nothing is held
        // and the inputs are ignored.
        GameObject ObjectToRotate = GetComponent<PickUpObject>().CarriedObject;

        if (ObjectToRotate != null)
        {

            if (InputManager.GetRotateObjectUp())
            {
                Vector3 gameObjectForwardVector = GameObject.Find("Head").transform.forward;
                        
                // Cross(up, forward) is horizontal and perpendicular to the view, so the object
                // tips about the sideways axis; for example, forward (0,0,1) gives the axis
                // (1,0,0).
                Rotate(ObjectToRotate, Vector3.Cross(Vector3.up,gameObjectForwardVector));
            }


            if (InputManager.GetRotateObjectRight())
            {
                Rotate(ObjectToRotate, Vector3.down);
            }


            if (InputManager.GetRotateObjectDown())
            {
                Vector3 gameObjectForwardVector = GameObject.Find("Head").transform.forward;
                
                // Cross(down, forward) is the negated axis of the up case, giving (-1,0,0) for
                // forward (0,0,1).
                Rotate(ObjectToRotate, Vector3.Cross(Vector3.down, gameObjectForwardVector));
            }


            if (InputManager.GetRotateObjectLeft())
            {
                Rotate(ObjectToRotate, Vector3.up);
            }


            if (InputManager.GetRotateObjectRollLeft())
            {
                Vector3 gameObjectForwardVector = GameObject.Find("Head").transform.forward;
                
                Rotate(ObjectToRotate, gameObjectForwardVector);
            }


            if (InputManager.GetRotateObjectRollRight())
            {
                Vector3 gameObjectForwardVector = GameObject.Find("Head").transform.forward;

                Rotate(ObjectToRotate, -gameObjectForwardVector);
            }
        }
       
    }

    private void Rotate(GameObject objectToRotate, Vector3 direction)
    {

        // The carried object must have an InteractableObject; the turn speed comes from
        // RotationVelocity.
        objectToRotate.GetComponent<InteractableObject>().Rotate(direction, RotationVelocity);
    }
}
