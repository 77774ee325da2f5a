/*
 * Player-side carrying. A click grabs the highlighted carriable object or drops the carried one.
 * While carrying, FixedUpdate clamps the carry distance to between half and one and a half times
 * CarryDistance and moves the object toward that point along the head's view. If the object or its
 * cluster is touching something while the target is over 3 units away, it is dropped. Grabbing a
 * token also completes the matching world event. isClicked makes a held button act once: the first
 * press sets it, and LateUpdate clears it after release.
 */
using UnityEngine;

public class PickUpObject : MonoBehaviour
{
    public GameObject PlayerHead;
    /// <summary>
    /// InteractableObject.Detach reads this to keep the carried object floating.
    /// </summary>
    [HideInInspector] public GameObject CarriedObject;
    
    public float CarryDistance = 5f;
    /// <summary>
    /// Set to the head-to-object distance when grabbing, then kept within MINCARRYDISTANCE and
    /// MAXCARRYDISTANCE.
    /// </summary>
    [HideInInspector] public float TempCarryDistance;
    public float MovementSmoothing = 5f;

    public float MAXCARRYDISTANCE;
    float MINCARRYDISTANCE;

    bool CarryingObject;

    bool isClicked;

    WorldEvents Events;


    void Awake()
    {
        // Example: CarryDistance 5 gives a maximum of 7.5 here and a minimum of 2.5 in Start; both
        // exist before the first FixedUpdate.
        MAXCARRYDISTANCE = CarryDistance + (CarryDistance * 0.5f);
    }

    private void Start()
    {
        GameObject EventSystem = GameObject.Find("EventSystem");
        if (EventSystem)
        {
            Events = EventSystem.GetComponent<WorldEvents>();
        }

        if (PlayerHead == null)
        {
            Debug.Log("Player Head not Defined in PickUpObject.cs");
        }

        MINCARRYDISTANCE = CarryDistance - (CarryDistance * 0.5f);

        isClicked = false;
    }

    void FixedUpdate()
    {
        if (CarryingObject)
        {
            if (TempCarryDistance > MAXCARRYDISTANCE)
            {
                TempCarryDistance = MAXCARRYDISTANCE;
            }

            else if (TempCarryDistance < MINCARRYDISTANCE)
            {
                TempCarryDistance = MINCARRYDISTANCE;
            }

            MoveCarriedObject();
        }

        // isClicked stays set until LateUpdate sees the button released, so holding it does not
        // toggle again.
        if (InputManager.GetLeftMousePressed() && !isClicked)
        {
            isClicked = true;

            if (CarryingObject)
                DropObject();

            else
                GrabObject();
        }
    }

    private void LateUpdate()
    {
        if (isClicked && !InputManager.GetLeftMousePressed())
        {
            isClicked = false;
        }
    }

    void MoveCarriedObject()
    {

        Vector3 PrevPosition = CarriedObject.transform.position;


        InteractableObject CarriedObjectScript = CarriedObject.GetComponent<InteractableObject>();

        // Target point: CarryDistance-clamped distance straight ahead of the head.
        Vector3 newPosition = (PlayerHead.transform.position + (PlayerHead.transform.forward * TempCarryDistance));
        

         bool CarriedObjectIsColliding = CarriedObjectScript.isColliding();
        // For a glued group, contact by any member counts instead of the carried object's own.
        if(CarriedObjectScript.Cluster != null) {
            CarriedObjectIsColliding = CarriedObjectScript.Cluster.isColliding();
        }

        if (CarriedObjectIsColliding && Vector3.Distance(PrevPosition, newPosition) > 3)
        {

            Debug.Log("Object too far away! Dropping!");
            DropObject();
        }

        else
        {
            // Move only lerps toward the target, so the object trails the player's view.
            CarriedObjectScript.Move(newPosition, MovementSmoothing);


        }
    }

    public void DropObject()
    {

        AkSoundEngine.PostEvent("Play_drop", gameObject);

        // drop effects from cluster of objects, if attached to any
        ObjectCluster cluster = CarriedObject.GetComponent<InteractableObject>().Cluster;
        if (cluster != null)
        {
            // DropAll calls Drop on every member, including the carried one; joints and cluster
            // stay, so the group falls as one.
            cluster.DropAll();
        }
        // else, drop individual object
        else
        {
            CarriedObject.GetComponent<InteractableObject>().Drop();
        }

        CarryingObject = false;
        CarriedObject = null;
    }

    void GrabObject()
    {

        // The highlighter is found on the object named "NVRPlayer".
        GameObject HighlightedObject = GameObject.Find("NVRPlayer").GetComponent<HighlightTargetedObject>().HighlightedObject;

        // Only objects tagged Interactable and marked carriable can be grabbed.
        bool ObjectHighlighted = HighlightedObject != null && HighlightedObject.tag == "Interactable" && HighlightedObject.GetComponent<InteractableObject>().carriable;
        
        if (ObjectHighlighted)
        {
            AkSoundEngine.PostEvent("Play_pickup", gameObject);

            CheckForToken(HighlightedObject);

            // Keeps the current distance so the object does not jump when grabbed.
            TempCarryDistance = Vector3.Distance(HighlightedObject.transform.position, PlayerHead.transform.position);

            CarryingObject = true;
            CarriedObject = HighlightedObject;

            ObjectCluster cluster = CarriedObject.GetComponent<InteractableObject>().Cluster;

            // Grab makes every cluster member ignore the player; SetGravityAll then turns gravity
            // off for the whole group.
            CarriedObject.GetComponent<InteractableObject>().Grab();
            if (cluster != null)
            {
                cluster.SetGravityAll(false);
            }

        }
    }

    /// <summary>
    /// Matches exact object names; each match completes the token and reports its area's event.
    /// </summary>
    void CheckForToken(GameObject obj)
    {
        if(obj.name == "lighthouse token") 
        {
            obj.GetComponent<TokenHandler>().CompleteToken();
            Events.CompleteLighthouse();
        }
        else if(obj.name == "forest token") 
        {
            obj.GetComponent<TokenHandler>().CompleteToken();
            Events.CompleteForest();
        }
        else if(obj.name == "waterfall token") 
        {
            obj.GetComponent<TokenHandler>().CompleteToken();
            Events.CompleteWaterfall();
        }
        else if (obj.name == "island token")
        {
            obj.GetComponent<TokenHandler>().CompleteToken();
            Events.CompleteLake();
        }
    }
}
