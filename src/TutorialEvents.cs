/*
 * Holds the tutorial's step number and performs each step's side effects. Other scripts call
 * AdvanceState when a step is done; it runs the step for the current number, then increments it.
 * The numbers line up with the checks elsewhere: 0 picking up and dropping, 1 rotating, 2 rolling,
 * 3 pushing and pulling, 4 gluing, 5 waiting for the player to leave, 6 finished. Text for steps 1
 * to 5 goes to the first child of TextBoxes, and the video clip is swapped to match.
 */
using UnityEngine;
using UnityEngine.Video;

public class TutorialEvents : MonoBehaviour
{
    public int CurrentState;
    public VideoPlayer TutorialVideoPlayer;
    public VideoClip RotateClip;
    public VideoClip RollClip;
    public VideoClip PushAndPullClip;
    public VideoClip GlueClip;
    private GameObject player;

    void Start() {
        player = GameObject.Find("NVRPlayer");
    }

    // Moves the state to the ends and tells the game that tutorial has been skipped
    public void EndTutorial() {
        if(!GameObject.Find("EventSystem").GetComponent<WorldEvents>().TutorialComplete) {
            
            CurrentState = 0;

            // From state 0, each call returns 1 through 6 in turn, running every step and posting
            // its success sound. At 6 the default branch logs an error and returns -1, ending the
            // loop.
            while(AdvanceState() != -1){
                continue;
            }
        }
    }

    // Iterates the state through the tutorial
    public int AdvanceState(){
        // Only states 0 to 5 are handled; any other value is left unchanged and -1 is returned,
        // which EndTutorial relies on to stop.
        switch(CurrentState){
            
            case 0:
                AkSoundEngine.PostEvent("Play_success", gameObject);
                AdvanceOne();
                break;
            case 1:
                AkSoundEngine.PostEvent("Play_success", gameObject);
                AdvanceTwo();
                break;
            case 2:
                AkSoundEngine.PostEvent("Play_success", gameObject);
                AdvanceThree();
                break;
            case 3:
                AkSoundEngine.PostEvent("Play_success", gameObject);
                AdvanceFour();
                break;

            case 4:
                AkSoundEngine.PostEvent("Play_success", gameObject);
                AdvanceFive();
                break;
            case 5:
                AdvanceFinal();
                break;
            default:
                Debug.LogError("State has broken! Do not panic, current state does not exist: " + CurrentState);
                return -1;
        }
            CurrentState++;
            return CurrentState;
    }

    // Used to advance the tutorial text
    private void AdvanceOne()
    {
        GameObject textBox = GameObject.Find("TextBoxes").transform.GetChild(0).gameObject;

        // Only the first step activates the text box; later steps do not activate it again.
        textBox.SetActive(true);
        TextHandler tutorialText = textBox.GetComponentInChildren<TextHandler>();
        tutorialText.FilePath = "GameText/Tutorial2";
        tutorialText.Play();
        TutorialVideoPlayer.clip = RotateClip;
    }

    // Used to advance the tutorial text
        private void AdvanceTwo()
    {
        GameObject textBox = GameObject.Find("TextBoxes").transform.GetChild(0).gameObject;

        TextHandler tutorialText = textBox.GetComponentInChildren<TextHandler>();
        tutorialText.FilePath = "GameText/Tutorial3";
        tutorialText.Play();
        TutorialVideoPlayer.clip = RollClip;
    }

    // Used to advance the tutorial text
    private void AdvanceThree()
    {
        GameObject textBox = GameObject.Find("TextBoxes").transform.GetChild(0).gameObject;

        TextHandler tutorialText = textBox.GetComponentInChildren<TextHandler>();
        tutorialText.FilePath = "GameText/Tutorial4";
        tutorialText.Play();
        TutorialVideoPlayer.clip = PushAndPullClip;
    }

    // Used to advance the tutorial text
    private void AdvanceFour()
    {
        GameObject textBox = GameObject.Find("TextBoxes").transform.GetChild(0).gameObject;

        TextHandler tutorialText = textBox.GetComponentInChildren<TextHandler>();
        tutorialText.FilePath = "GameText/Tutorial5";
        tutorialText.Play();
        TutorialVideoPlayer.clip = GlueClip;
    }

    // Used to advance the tutorial text
    private void AdvanceFive()
    {
        GameObject textBox = GameObject.Find("TextBoxes").transform.GetChild(0).gameObject;
        TextHandler tutorialText = textBox.GetComponentInChildren<TextHandler>();
        tutorialText.FilePath = "GameText/Tutorial6";
        tutorialText.Play();
        // The world begins and is marked complete before the walls are touched, so a failure below
        // does not undo either.
        GameObject.Find("EventSystem").GetComponent<WorldEvents>().BeginGame();

        //Starts world events and marks the tutorial as complete
        GameObject.Find("EventSystem").GetComponent<WorldEvents>().TutorialComplete = true;
        // GameObject.Find returns null for a missing or inactive object, so calling SetActive
        // throws. The catch logs and skips the remaining walls: if TutorialWall1 is already
        // hidden, walls 2 and 3 stay as they are.
        try
        {
            GameObject.Find("TutorialWall1").SetActive(false);
            GameObject.Find("TutorialWall2").SetActive(false);
            GameObject.Find("TutorialWall3").SetActive(false);
        }
        catch{
            Debug.Log("Tutorial Walls Deleted!");
        }
    }

    // Hides the talking deer once the tutorial is over
    private void AdvanceFinal()
    {
        GameObject.Find("TalkingDeer1").SetActive(false);
    }
}
