/*
 * Toggles glue mode on the glue button and posts a sound event for each switch. While glue is on,
 * whatever PickUpObject carries is marked sticky every frame. Switching it off detaches every
 * object cluster and unsticks the carried object, and GetGluingEnabled exposes the mode to other
 * components.
 */
using System.Collections.Generic;

using UnityEngine;

 

public class GlueObject : MonoBehaviour

{

    private bool GluingEnabled;

 

    void Start()

    {

    }

 

 

    // Update is called once per frame

    void Update()

    {

        GameObject carriedObject = gameObject.GetComponent<PickUpObject>().CarriedObject;

 

        if (GluingEnabled && carriedObject != null && !carriedObject.GetComponent<InteractableObject>().isSticky)


        {

            carriedObject.GetComponent<InteractableObject>().isSticky = true;

 

        }

        // The toggle check runs after the sticky update, so on the frame glue is switched off the
        // carried object is first marked sticky and then cleared here.
        if (InputManager.GetGlueBtnPressed() && GluingEnabled)

        {
            AkSoundEngine.PostEvent("Play_disable_glue", gameObject);

            DetachAllObjects();
            GluingEnabled = false;
            if (carriedObject != null)
            {
                carriedObject.GetComponent<InteractableObject>().isSticky = false;
            }
 
        }

        else if (InputManager.GetGlueBtnPressed() && !GluingEnabled)

        {

            AkSoundEngine.PostEvent("Play_enable_glue", gameObject);

 

            GluingEnabled = true;

        }

    }

 

    public void DetachAllObjects()

    {

        GameObject carriedObject = GetComponent<PickUpObject>().CarriedObject;

 

        Debug.Log("Detaching " + EnvironmentVariables.ObjectClusters.Count + " clusters");

 

        foreach (var cluster in EnvironmentVariables.ObjectClusters)

        {

            cluster.DetachAll();

        }

        // After each cluster has detached its members, the shared set is replaced with an empty
        // one so no old cluster remains in it.
        EnvironmentVariables.ObjectClusters = new System.Collections.Generic.HashSet<ObjectCluster>();

    }

    public bool GetGluingEnabled()

    {

        return GluingEnabled;

    }

}
