using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Copies an object the player threw into the well, up to DuplicateCount times, then clears the
/// well after a short delay.
/// </summary>
public class WellDuplicate : MonoBehaviour
{
    public GameObject TalkingGuide;
    public int DuplicateCount = 50;
    private int Itemcount;
    private bool CanClear;

    private PickUpObject PickUpScript;

    private GameObject ClonedObject;
    private GameObject LastCarriedObject;
    private List<GameObject> ClonedObjects = new List<GameObject>();

    // Start is called before the first frame update
    void Start()
    {
        PickUpScript = GameObject.FindGameObjectWithTag("Player").GetComponent<PickUpObject>();
    }

    // Update is called once per frame
    void Update()
    {
        // Remembers the last carried object, so only objects the player threw can be duplicated.
        if(PickUpScript.CarriedObject && !PickUpScript.CarriedObject.Equals(LastCarriedObject)) {
            LastCarriedObject = PickUpScript.CarriedObject;
        }

        DestroyExtraClonedObjects();
    }

    // destorys cloned objects in the case that there is too many of the same specific object in the scene
    private void DestroyExtraClonedObjects()
    {

        int index = 0;

        // Removes the oldest clones first until the count is back within the limit, skipping the
        // current source object at the front.
        while(ClonedObjects.Count > DuplicateCount)
        {
            if(ClonedObjects[index].Equals(ClonedObject)){
                index++;
            }

            GameObject temp = ClonedObjects[index];
            ClonedObjects.RemoveAt(index);
            Destroy(temp);
        }
    }

    // Spawn Cloned objects
    private void SpawnClonedObjects(GameObject objectToClone)
    {
        // Saves reference to what was duplicated and stop the well from clearing.
        if(ClonedObject)
        {
            // Only one source object is kept; the earlier one is destroyed when a new object is
            // duplicated.
            Destroy(ClonedObject);
        }

        ClonedObject = objectToClone;
        // Clearing stays off until ClearWell runs, so new clones are not removed while they spawn.
        CanClear = false;


        for(int i = 0; i < DuplicateCount; i++)
        {
            // Fixes double colliders.
            objectToClone.gameObject.GetComponent<Rigidbody>().velocity = Vector3.up;

            // Instantiate cloned objects in a spot above the well collider
            GameObject clone = Instantiate(objectToClone.gameObject);
            // Clones keep the source name, which OnTriggerStay uses to find clones to remove.
            clone.name = objectToClone.name;
            // All clones appear one unit above the well.
            clone.transform.position = new Vector3(transform.position.x, transform.position.y + 1, transform.position.z);
            clone.GetComponent<Rigidbody>().velocity = new Vector3(0,0.2f,0);
            ClonedObjects.Add(clone);
        }
        if(TalkingGuide.transform.GetChild(0).gameObject){
            TalkingGuide.transform.GetChild(0).gameObject.SetActive(false);
        }
        StartCoroutine(ClearWell());
    }

    // If the gameObject that enters the well is the same object that the player threw into the collider, an updated amount of the object will appear
    private void OnTriggerEnter(Collider other) {
        // The last object the player carried, not the current source, starts duplication; this
        // also keeps clones from starting it again.
        if(LastCarriedObject && LastCarriedObject.Equals(other.gameObject) && !LastCarriedObject.Equals(ClonedObject)) {
            SpawnClonedObjects(other.gameObject);
        }
    }

    // Once the well has cloned one of the objects are duplicates, the well is cleared
    private void OnTriggerStay(Collider other)
    {
        // Once clearing is allowed, the source object is hidden and clones still in the well are
        // destroyed by name match.
        if(CanClear && other.gameObject.Equals(ClonedObject)){
            ClonedObject.SetActive(false);
        }
        else if(CanClear && other.gameObject.name == ClonedObject.name){
            Destroy(other.gameObject);
        }
    }

    private IEnumerator ClearWell()
    {
        yield return new WaitForSeconds(1f);
        CanClear = true;
    }
}
