using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Watches player input while the tutorial runs and advances TutorialEvents once each step's
/// actions are seen.
/// </summary>
public class TutorialController : MonoBehaviour
{
    /// <summary>
    /// Public references
    /// </summary>
    public Text DeerText;
    public GameObject TutorialVideoPlayer;      //Reference to the video player in the peach's tutorial canvas ui.

    /// <summary>
    /// Private references
    /// </summary>
    private TutorialEvents Events;
    private PickUpObject PlayerPickUp; //Reference to external player pick up object script
    /// <summary>
    /// Set once the deer's first instruction is on screen; checking starts from then.
    /// </summary>
    private bool TutorialStarted;              // Stops updating the tutorial when the tutorial is over.
    private bool TutorialCompleted; 

    /// Tracker Booleans 
    private bool PickUpDone;
    private bool DropDone;
    private bool RotateVerticalDone;
    private bool RotateHorizontalDone;
    private bool RollLeftDone;
    private bool RollRightDone;
    private bool PushDone;
    private bool PullDone;
    private bool GlueDone;
    private bool UnGlueDone;

    /// <summary>
    /// The first carried object; gluing is later checked on this same object.
    /// </summary>
    private GameObject TutorialObject;          //Reference to interactable object that the user will be interacting with

    // Start is called before the first frame update
    void Start()
    {
        Events = GameObject.Find("EventSystem").GetComponent<TutorialEvents>();
        PlayerPickUp = GameObject.FindWithTag("Player").GetComponent<PickUpObject>();
    }

    // Update is called once per frame
    void Update()
    {
        // Tutorial start is detected by an exact match with the deer's displayed text, so changing
        // that line's wording means it never starts.
        if(!TutorialStarted && DeerText &&
            DeerText.text == "Let me help you learn your first powers. Point to an object and press X to pick it up. Press it again to drop the item."){ // When deer voice line is finished, updated tutorial text is shown
            TutorialStarted = true;
        }

        if(TutorialStarted && ! TutorialCompleted){ // Checking tutorial state and updating tutorial if tutorial has started and not finished
            CheckTutorialState();

            // Keeps the tutorial video visible for the whole tutorial.
            if(!TutorialVideoPlayer.activeSelf){
                TutorialVideoPlayer.SetActive(true);
            }
        }
    }

    //Checks the current tutorial state and runs the appropiate function
    private void CheckTutorialState()
    {
        // States 0 to 4 map to one skill each; state 5 and later are handled by other triggers.
        if(Events.CurrentState == 0){
            CheckObjectPickUpAndDrop();
        }
        else if(Events.CurrentState == 1){
            CheckRotation();
        }
        else if(Events.CurrentState == 2){
            CheckRoll();
        }
        else if(Events.CurrentState == 3){
            CheckPushingAndPulling();
        }
        else if(Events.CurrentState == 4){
            CheckGluing();
        }

    }

    //Checks for object pick up and drop then updates tutorial state
    private void CheckObjectPickUpAndDrop()
    {
        //checks if the player is carrying an object.
        if(PlayerPickUp.CarriedObject){
           PickUpDone = true;
           // Records which object was picked up, so CheckGluing can look at its cluster.
           TutorialObject = PlayerPickUp.CarriedObject;
        }

        // Dropping only counts after a pick-up, so an empty hand at start does not satisfy it.
        if(PickUpDone && !PlayerPickUp.CarriedObject) // Done when the player has picked up and dropped an object.
        {
            DropDone = true;
        }
        //Will go to the next state when the player has picked up and dropped an object
        if(PickUpDone && DropDone)
        {
            Events.AdvanceState();
            
        }
    }

    //Checks if the user has obtained knowledge about the two rotation mechanics.
    private void CheckRotation()
    {
        // Each rotation only counts while something is carried; the two directions can be done in
        // any order.
        if(PlayerPickUp.CarriedObject && (InputManager.GetRotateObjectUp() || InputManager.GetRotateObjectDown())){
            RotateVerticalDone = true;
        }

        if(PlayerPickUp.CarriedObject && (InputManager.GetRotateObjectLeft() || InputManager.GetRotateObjectRight())){
            RotateHorizontalDone = true;
        }


        if(RotateVerticalDone && RotateHorizontalDone)
        {
            Events.AdvanceState();

        }
    }

    //Checks if the user has obtained knowledge about the roll mechanic.
    private void CheckRoll()
    {
        if(PlayerPickUp.CarriedObject && InputManager.GetRotateObjectRollLeft()){
            RollLeftDone = true;
        }

        if(PlayerPickUp.CarriedObject && InputManager.GetRotateObjectRollRight()){
            RollRightDone = true;
        }


        if(RollLeftDone && RollRightDone)
        {
            Events.AdvanceState();

        }
    }

    //Checks if the user has obtained knowledge about the pushing and hopefully pulling mechanic in this tutorial state.
    private void CheckPushingAndPulling()
    {
        // Positive forward movement is a push, negative is a pull; both are needed.
        if(PlayerPickUp.CarriedObject && InputManager.GetObjectForwardMovement() > 0){
            PushDone = true;
        }

        if(PlayerPickUp.CarriedObject && InputManager.GetObjectForwardMovement() < 0){
            PullDone = true;
        }


        if(PushDone && PullDone)
        {
            Events.AdvanceState();

        }
    }

    //Checks if the user has obtained knowledge about the glueing mechanic
    private void CheckGluing()
    {
        // The object is treated as glued while it belongs to a cluster.
        bool ObjectIsGlued = TutorialObject.GetComponent<InteractableObject>().Cluster != null;

        if(ObjectIsGlued){
            GlueDone = true;
        }

        // Unglue only counts after a glue, when the cluster has gone again.
        if(GlueDone && !ObjectIsGlued){
                UnGlueDone = true;
        }

        if(GlueDone && UnGlueDone)
        {
            Events.AdvanceState();
            // Set together with the state advance so later frames stop checking and the video
            // player is not used after it is destroyed.
            TutorialCompleted = true;

            Destroy(TutorialVideoPlayer);
        }
    }
}
