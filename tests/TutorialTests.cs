/*
 * Tutorial tests. World builds the hidden hint and text boxes, the talking deer, the board text
 * box and three walls. Tutorial adds the EventSystem's TutorialEvents, wired to a hidden video
 * player and four clips, plus the deer's opening line and TutorialController. The tests feed
 * clicks, key pairs, scrolls and glue presses, and Reached checks each step by tying CurrentState
 * to the board's file, the clip and the success-sound count.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

public class TutorialTests : Scene
{
    /// <summary>
    /// These are four separate clips compared by reference, so each step's clip can be told apart.
    /// </summary>
    readonly VideoClip[] clips = { new VideoClip(), new VideoClip(), new VideoClip(), new VideoClip() };
    TutorialEvents events;
    TextHandler board;
    VideoPlayer video;

    [Fact]
    public void EachLearnedPowerAdvancesTheTutorialOnceTheDeerHasSpoken()
    {
        Tutorial();
        GameObject crate = Interactable("Crate", new Vector3(0, 0.8f, 3));
        GameObject rock = Interactable("Rock", new Vector3(20, 0, 0));
        Host.Frame();
        Click();
        Click();
        // Two clicks before the deer has spoken leave the state at 0. After 60 frames the video is
        // shown and the same input counts.
        Assert.Equal(0, events.CurrentState);

        Host.Frames(60);
        Assert.True(video.gameObject.activeSelf);
        Click();
        Click();
        Reached(1, clips[0]);
        Click();
        Hold(KeyCode.I, KeyCode.J);
        Reached(2, clips[1]);
        Hold(KeyCode.U, KeyCode.O);
        Reached(3, clips[2]);
        Scroll();
        Reached(4, clips[3]);
        GlueButton();
        // The first glue press alone does not advance: with the rock moved onto the crate the
        // state is still 4. The second press reaches step 5 and keeps the glue clip.
        rock.transform.position = crate.transform.position;
        Host.Frame();
        Assert.Equal(4, events.CurrentState);
        GlueButton();
        Reached(5, clips[3]);

        Assert.True(GameObject.Find("EventSystem").GetComponent<WorldEvents>().TutorialComplete);
        Assert.True(GameObject.Find("HintBoxes").transform.GetChild(3).gameObject.activeSelf);
        Assert.True(GameObject.Find("TextBoxes").transform.GetChild(6).gameObject.activeSelf);
        Assert.Null(GameObject.Find("TutorialWall3"));
        // Assert.False on a GameObject uses Unity's implicit bool, which is false once the object
        // is destroyed.
        Assert.False(video.gameObject);
        Host.Frames(50);
        Assert.StartsWith("You've learned all your powers!", board.TextBox.text);
    }

    [Fact]
    public void StepTriggersAdvanceOnlyInTheirOwnState()
    {
        Tutorial();
        board.gameObject.SetActive(true);
        GameObject pear = Interactable("TutPear", new Vector3(60, 0, 60));
        // All entrants wait at (60, 0, 60), away from the triggers at (30, 0, 30). The dock needs
        // both rocks and the log together, and the player enters the last trigger.
        AdvancesOnlyIn<BoxHandler>(1, Interactable("Rock", new Vector3(60, 0, 60)));
        AdvancesOnlyIn<FruitStandHandler>(1, pear);
        AdvancesOnlyIn<BoxHandler2>(2, pear);
        GameObject[] rocksAndLog = { Interactable("tutrock", new Vector3(60, 0, 60)),
            Interactable("tutrock2", new Vector3(60, 0, 60)), Interactable("tutlog", new Vector3(60, 0, 60)) };
        AdvancesOnlyIn<DockTriggerHandler>(2, rocksAndLog);
        AdvancesOnlyIn<TutorialGlueHandler>(4, rocksAndLog);
        AdvancesOnlyIn<TutorialDoneTrigger>(5, Player);
        Assert.False(GameObject.Find("TalkingDeer1"));
    }

    [Fact]
    public void BoundaryAfterTheOpeningRunsEveryRemainingStepAtOnce()
    {
        Tutorial();
        GameObject opening = GameObject.Find("StartGameHandler");
        opening.SetActive(false);
        // Started is static, so it is reset here so an earlier test cannot leave it set.
        BoundaryTrigger.Started = false;
        GameObject boundary = new GameObject("TutorialBoundary");
        boundary.transform.position = new Vector3(0, 0, -5);
        boundary.AddComponent<BoxCollider>().isTrigger = true;
        boundary.AddComponent<MeshRenderer>();
        boundary.AddComponent<BoundaryTrigger>();
        Host.Frame();
        Player.transform.position = boundary.transform.position;
        Host.Frame();
        // While StartGameHandler is inactive, entering the boundary leaves the state at 0.
        Assert.Equal(0, events.CurrentState);

        Player.transform.position = Vector3.zero;
        opening.SetActive(true);
        Host.Frame();
        // From state 2 a single entry runs every remaining step. The state ends at 6 with five
        // success sounds, the last board file and clip, and the boundary itself switched off;
        // AdvanceState then returns -1 and leaves the state at 6.
        events.CurrentState = 2;
        Player.transform.position = boundary.transform.position;
        Host.Frame();
        Assert.Equal(6, events.CurrentState);
        Assert.Equal(5, AkSoundEngine.Record.FindAll(l => l == "PostEvent Play_success EventSystem").Count);
        Assert.Equal("GameText/Tutorial6", board.FilePath);
        Assert.Same(clips[3], video.clip);
        Assert.True(GameObject.Find("TextBoxes").transform.GetChild(3).gameObject.activeSelf);
        Assert.Null(GameObject.Find("TutorialWall1"));
        Assert.Null(GameObject.Find("TalkingDeer1"));
        Assert.False(boundary.activeSelf);
        Assert.Equal(-1, events.AdvanceState());
        Assert.Equal(6, events.CurrentState);
    }

    [Fact]
    public void PearTutorialPlaysAClipPerPowerAndOpensTheWorld()
    {
        // This test uses World only: the pear tutorial runs through AnimaticsEvents on its own
        // screen, and this test does not wire TutorialEvents.
        World();
        GameObject pear = Interactable("TutoPear1", new Vector3(0, 0.8f, 3));
        GameObject other = Interactable("TutoPear2", new Vector3(20, 0, 0));
        GameObject screen = new GameObject("PearTutorial");
        VideoPlayer player = screen.AddComponent<VideoPlayer>();
        AnimaticsEvents animatics = screen.AddComponent<AnimaticsEvents>();
        animatics.RotateClip = clips[0];
        animatics.RollClip = clips[1];
        animatics.PushClip = clips[2];
        animatics.GlueClip = clips[3];
        Host.Frame();

        Click();
        Assert.Same(clips[0], player.clip);
        Hold(KeyCode.K, KeyCode.L);
        Assert.Same(clips[1], player.clip);
        Hold(KeyCode.U, KeyCode.O);
        Assert.Same(clips[2], player.clip);
        Scroll();
        Assert.Same(clips[3], player.clip);
        GlueButton();
        // As in the tutorial, glue needs two presses with the second pear moved onto the first,
        // and the screen stays up until the second press.
        other.transform.position = pear.transform.position;
        Host.Frame();
        Assert.True(screen.activeSelf);
        GlueButton();

        Assert.False(screen.activeSelf);
        Assert.True(GameObject.Find("EventSystem").GetComponent<WorldEvents>().TutorialComplete);
        Assert.True(GameObject.Find("HintBoxes").transform.GetChild(0).gameObject.activeSelf);
        Assert.Null(GameObject.Find("TutorialWall2"));
    }

    void World()
    {
        // ObjectClusters is static, so it is emptied first.
        EnvironmentVariables.ObjectClusters.Clear();
        SkipOpening();
        GameObject deer = new GameObject("TalkingDeer1");
        deer.AddComponent<FacingText>().SpeakingObject = deer;
        Boxes("HintBoxes", 4);
        // Child 0 of TextBoxes is the board, a speaker facing the deer. The walls are empty
        // objects that the tests look up by name.
        GameObject box = Boxes("TextBoxes", 7).transform.GetChild(0).gameObject;
        box.AddComponent<FacingText>().SpeakingObject = deer;
        board = box.AddComponent<TextHandler>();
        board.TextBox = box.AddComponent<Text>();
        for (int i = 1; i <= 3; i++)
        {
            new GameObject("TutorialWall" + i);
        }
    }

    void Tutorial()
    {
        World();
        events = GameObject.Find("EventSystem").GetComponent<TutorialEvents>();
        events.TutorialVideoPlayer = video = new GameObject("TutorialVideo").AddComponent<VideoPlayer>();
        video.gameObject.SetActive(false);
        events.RotateClip = clips[0];
        events.RollClip = clips[1];
        events.PushAndPullClip = clips[2];
        events.GlueClip = clips[3];
        GameObject deer = GameObject.Find("TalkingDeer1");
        TextHandler line = deer.AddComponent<TextHandler>();
        line.TextBox = deer.AddComponent<Text>();
        line.FilePath = "GameText/Tutorial1";
        // The deer's own line, file Tutorial1, plays on start, and TutorialController reads the
        // same Text.
        line.PlayOnStart = true;
        TutorialController controller = deer.AddComponent<TutorialController>();
        controller.DeerText = line.TextBox;
        controller.TutorialVideoPlayer = video.gameObject;
    }

    void Reached(int step, VideoClip clip)
    {
        Assert.Equal(step, events.CurrentState);
        // Step n shows file n + 1, so step 1 shows "GameText/Tutorial2"; one success sound has
        // been posted for each step reached so far.
        Assert.Equal("GameText/Tutorial" + (step + 1), board.FilePath);
        Assert.Same(clip, video.clip);
        Assert.Equal(step, AkSoundEngine.Record.FindAll(l => l == "PostEvent Play_success EventSystem").Count);
    }

    void AdvancesOnlyIn<T>(int own, params GameObject[] entrants) where T : MonoBehaviour
    {
        GameObject trigger = new GameObject(typeof(T).Name);
        trigger.transform.position = new Vector3(30, 0, 30);
        trigger.AddComponent<BoxCollider>().isTrigger = true;
        trigger.AddComponent<T>();
        // The two wrong states run first and the owning state last, so the trigger's single
        // advance, to own + 1, is the final check. For example, own 2 tries 1, then 3, then 2,
        // which becomes 3.
        foreach (int state in new[] { own - 1, own + 1, own })
        {
            events.CurrentState = state;
            foreach (GameObject entrant in entrants)
            {
                entrant.transform.position = trigger.transform.position;
            }
            Host.Frames(2);
            foreach (GameObject entrant in entrants)
            {
                // Moving the entrants out and running a frame makes the next pass a fresh entry.
                entrant.transform.position = new Vector3(60, 0, 60);
            }
            Host.Frame();
            Assert.Equal(state == own ? own + 1 : state, events.CurrentState);
        }
        // Every call builds its trigger at the same point, so the old trigger is switched off
        // before the next call.
        trigger.SetActive(false);
    }

    static GameObject Boxes(string name, int count)
    {
        GameObject boxes = new GameObject(name);
        for (int i = 0; i < count; i++)
        {
            Island.Child(boxes, name + i, Vector3.zero).SetActive(false);
        }
        return boxes;
    }

    static void Hold(KeyCode first, KeyCode second)
    {
        Input.SetKey(first, true);
        Input.SetKey(second, true);
        Host.Frame();
        Input.SetKey(first, false);
        Input.SetKey(second, false);
        Host.Frame();
    }

    static void Scroll()
    {
        Input.SetAxis("Mouse ScrollWheel", 0.5f);
        Host.Frame();
        Input.SetAxis("Mouse ScrollWheel", -0.5f);
        Host.Frame();
        Input.SetAxis("Mouse ScrollWheel", 0);
        Host.Frame();
    }

    static void GlueButton()
    {
        Input.PressButton("GlueButton");
        Host.Frames(2);
    }
}
