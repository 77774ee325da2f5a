using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds objects attached to a rotating cylinder and frees them to fall under physics.
/// </summary>
public class WallCylinder : MonoBehaviour
{
    private List<GameObject> attachedObjects;

    // Start is called before the first frame update
    void Start()
    {
        attachedObjects = new List<GameObject>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    // Used to add objects to cylinders. Cylinders are the objects that are rotated when a piece is being unstoned
    public void AddAttachedObject(GameObject obj){
        attachedObjects.Add(obj);
    }

    // Used to detach objects and let physics do the physics 
    public void DetachObjects(){
        // Turning on gravity and physics makes each object fall; the list is then emptied so
        // nothing is freed twice.
        foreach(GameObject obj in attachedObjects){
            obj.GetComponent<Rigidbody>().useGravity = true;
            obj.GetComponent<Rigidbody>().isKinematic = false;
        }

        attachedObjects.Clear();
    }
}
