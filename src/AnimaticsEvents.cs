/*
 * Runs a five-lesson tutorial as a state machine. Each frame, Update uses CurrentState to pick one
 * check: pick up a tutorial pear, rotate on both axes, roll both ways, push and pull, then glue
 * the two pears together. When a check passes it calls AdvanceState. AdvanceState plays a success
 * sound, switches the VideoPlayer clip to the next lesson and increments CurrentState. After the
 * last lesson it instead begins the game, marks the tutorial complete, hides the tutorial walls
 * and disables this object. Every check relies on the references Start looks up by name and tag.
 */
using UnityEngine;
using UnityEngine.Video;

public class AnimaticsEvents : MonoBehaviour {

    /// <summary>
    /// Index of the current lesson, from 0 to 4; it starts at 0 and only AdvanceState changes it.
    /// </summary>
    private int CurrentState;

    private GameObject Pear1;
    private GameObject Pear2;

    private InteractableObject PearInteract1;
    private InteractableObject PearInteract2;

    private PickUpObject PickUpScript;
    private GlueObject GlueScript;
    private VideoPlayer VideoPlayer;

    public VideoClip PickUpClip;
    public VideoClip RotateClip;
    public VideoClip RollClip;
    public VideoClip PushClip;
    public VideoClip GlueClip;

    /// <summary>
    /// Each flag latches true once its input is seen while something is carried and is never
    /// cleared. The two halves of a lesson can therefore happen in any order and in different
    /// frames.
    /// </summary>
    private bool RotateHorizCheck;
    private bool RotateVertiCheck;
    private bool RollLeftCheck;
    private bool RollRightCheck;
    private bool PushCheck;
    private bool PullCheck;
    private bool GluePear = false;


    // Use this for initialization
    void Start () {
        Pear1 = GameObject.Find("TutoPear1");
        Pear2 = GameObject.Find("TutoPear2");
        PearInteract1 = Pear1.GetComponent<InteractableObject>();
        PearInteract2 = Pear2.GetComponent<InteractableObject>();
        PickUpScript = GameObject.Find("NVRPlayer").GetComponent<PickUpObject>();
        GlueScript = GameObject.FindWithTag("Player").GetComponent<GlueObject>();
        VideoPlayer = GetComponent<VideoPlayer>();
	}
	
	// Update is called once per frame
	void Update () {
		// Only the check for the current lesson runs each frame. After the last lesson the object
		// is disabled, so Update stops before a CurrentState of 5 can reach the default branch.
		switch(CurrentState)
        {
            case 0:
                CheckPickUp();
                break;
            case 1:
                CheckRotate();
                break;
            case 2:
                CheckRoll();
                break;
            case 3:
                CheckPush();
                break;
            case 4:
                CheckGlue();
                break;
            default:
                Debug.Log("Doesn't work");
                break;
        }
        

	}

    void CheckPickUp()
    {
        if (PickUpScript.CarriedObject)
        {
            // Carrying any object other than the two tutorial pears does not count.
            if (PickUpScript.CarriedObject == Pear1 || PickUpScript.CarriedObject == Pear2)
            {
                AdvanceState();
            }
        }
    }

    void CheckRotate()
    {
        if (PickUpScript.CarriedObject)
        {
            if (InputManager.GetRotateObjectLeft() || InputManager.GetRotateObjectRight())
            {
                RotateHorizCheck = true;
            }
        }

        if (PickUpScript.CarriedObject)
        {
            if (InputManager.GetRotateObjectUp() || InputManager.GetRotateObjectDown())
            {
                RotateVertiCheck = true;
            }
        }

        if (RotateHorizCheck && RotateVertiCheck)
        {
            AdvanceState();
        }
    }

    void CheckRoll()
    {
        if (PickUpScript.CarriedObject)
        {
			if (InputManager.GetRotateObjectRollRight ()) 
			{
                RollRightCheck = true;
			}
        }

        if (PickUpScript.CarriedObject)
        {
            if (InputManager.GetRotateObjectRollLeft ()) 
			{
                RollLeftCheck = true;
			}
        }

        if (RollLeftCheck && RollRightCheck)
        {
            AdvanceState();
        }
    }

    void CheckPush()
    {

        if (PickUpScript.CarriedObject)
        {
            // The ±0.05 dead zone ignores small input; for example, a value of 0.03 sets neither
            // flag.
            if (InputManager.GetObjectForwardMovement() >= 0.05)
            {
                PushCheck = true;
            }
        }

        if (PickUpScript.CarriedObject)
        {
            if (InputManager.GetObjectForwardMovement() <= -0.05)
            {
                PullCheck = true;
            }
        }

        if (PullCheck && PushCheck)
        {
            AdvanceState();
        }
    }

    void CheckGlue()
    {
        if (PickUpScript.CarriedObject && PickUpScript.CarriedObject.GetComponent<InteractableObject>().Cluster != null )
        {
            bool Contains1 = false;
            bool Contains2 = false;

            ObjectCluster ClusterCheck = PickUpScript.CarriedObject.GetComponent<InteractableObject>().Cluster;

            // Both pears must be in the carried object's cluster; a cluster holding only one of
            // them leaves GluePear unset.
            foreach (GameObject sphere in ClusterCheck.GetGameObjects())
            {
                if (sphere == Pear1)
                {
                    Contains1 = true;
                }

                if (sphere == Pear2)
                {
                    Contains2 = true;
                }

            }
            if (Contains1 && Contains2)
            {
                GluePear = true;
            }
        }

        // The lesson ends only after the pears were found joined and gluing mode has been turned
        // off again.
        if (GluePear && !GlueScript.GetGluingEnabled())
        {
            AdvanceState();
        }
    }

    void AdvanceOne()
    {
        VideoPlayer.clip = RotateClip;
    }

    void AdvanceTwo()
    {
        VideoPlayer.clip = RollClip;
    }

    void AdvanceThree()
    {
        VideoPlayer.clip = PushClip;
    }

    void AdvanceFour()
    {
        VideoPlayer.clip = GlueClip;
    }

    void AdvanceFinal ()
    {
        GameObject.Find("EventSystem").GetComponent<WorldEvents>().BeginGame();
        GameObject.Find("EventSystem").GetComponent<WorldEvents>().TutorialComplete = true;
        // If a wall is missing, Find returns null and SetActive throws; the catch logs a message
        // and skips the remaining walls.
        try
        {
            GameObject.Find("TutorialWall1").SetActive(false);
            GameObject.Find("TutorialWall2").SetActive(false);
            GameObject.Find("TutorialWall3").SetActive(false);
        }
        catch
        {
            Debug.Log("Tutorial Walls Deleted!");
        }

        gameObject.SetActive(false);
    }

    // Returns -1 if the current state does not exist, otherwise returns the new state
    public int AdvanceState()
    {
        // The success sound plays before the switch, even when the state is unknown and -1 is
        // returned.
        AkSoundEngine.PostEvent("Play_success", gameObject);

        switch (CurrentState)
        {
            case 0:
                AdvanceOne();
                break;
            case 1:
                AdvanceTwo();
                break;
            case 2:
                AdvanceThree();
                break;
            case 3:
                AdvanceFour();
                break;
            case 4:
                AdvanceFinal();
                break;
            default:
                Debug.LogError("State has broken! Do not panic, current state does not exist: " +CurrentState);
                return -1;
        }

        // Example: from state 2, AdvanceThree loads PushClip and the method returns 3.
        CurrentState++;

        return CurrentState;     
    }


}
