/*
 * Puzzle tests build each rig from code, move bodies into and out of trigger boxes, and assert on
 * world-event flags, tokens, speaker files, sounds and hint or text boxes. The constructor runs
 * WorldTests.Areas, so each test starts with the hidden boxes and tokens it reads. Place moves a
 * body and lets one frame pass, and Shown and Blockers turn child activity into values to assert
 * on.
 */
using System;
using UnityEngine;
using UnityEngine.Video;
using Xunit;

public class PuzzleTests : Scene
{
    readonly WorldEvents events;

    public PuzzleTests()
    {
        events = WorldTests.Areas();
    }

    static bool Shown(string boxes, int index)
    {
        // activeSelf reads the child's own flag, so a box counts as shown even under an inactive
        // parent; an unknown parent name makes Find return null and this line throw.
        return GameObject.Find(boxes).transform.GetChild(index).gameObject.activeSelf;
    }

    static GameObject Box(string name, Vector3 position, bool trigger = false, GameObject parent = null)
    {
        GameObject obj = parent ? Island.Child(parent, name, Vector3.zero) : new GameObject(name);
        obj.transform.position = position;
        obj.AddComponent<BoxCollider>().isTrigger = trigger;
        return obj;
    }

    // Onto the other, or far away, then a frame.
    static void Place(Component obj, Component at = null)
    {
        obj.transform.position = at ? at.transform.position : Vector3.one * 50;
        Host.Frame();
    }

    static LeverController Lever()
    {
        GameObject lever = new GameObject("LighthouseLever");
        // Child order matters: LeverObject, then Sign, then the Handle trigger, which the lever
        // test reaches as child 2. The knob sits at (0, 0.8, 3), the same spot the clicked objects
        // in other tests use.
        GameObject handle = Box("LeverObject", new Vector3(0, 0.8f, 3), false, lever);
        handle.tag = "Highlightable";
        handle.AddComponent<MeshRenderer>();
        Island.Child(lever, "Sign", Vector3.zero);
        LeverController controller = lever.AddComponent<LeverController>();
        controller.LeverObject = handle;
        // The Handle trigger starts at (9, 9, 9), so it only sees what a test moves there.
        Box("Handle", Vector3.one * 9, true, lever).AddComponent<LeverCollideHandler>();
        return controller;
    }

    [Fact]
    public void KeyPointingDownUnlocksTheDoorAndEndsTheTutorialOtherAnglesFail()
    {
        // ObjectClusters is static, so it is emptied before anything is built here.
        EnvironmentVariables.ObjectClusters.Clear();
        GameObject.Find("EventSystem").GetComponent<TutorialEvents>().TutorialVideoPlayer = new GameObject("Video").AddComponent<VideoPlayer>();
        new GameObject("TalkingDeer1");
        new GameObject("GateTrigger").AddComponent<GateTriggerHandler>();
        DoorLock doorLock = Box("Lock", Vector3.one * 50, false, new GameObject("Lighthouse")).AddComponent<DoorLock>();
        doorLock.Door = new GameObject("Door").AddComponent<DoorMovement>();
        GameObject key = doorLock.DoorKey = Interactable("Key", new Vector3(0, 0.8f, 3));
        Host.Frames(2);
        Click();

        // Each angle moves the lock onto the key and back out, giving one fresh entry per angle.
        // Angles 0 and 90 each post Play_fail, and 180 opens the door and destroys the key, which
        // the next two asserts count and check.
        foreach (int angle in new[] { 0, 90, 180 })
        {
            key.transform.rotation = Quaternion.Euler(angle, 0, 0);
            Place(doorLock, key.transform);
            Place(doorLock);
        }
        Assert.Equal(2, AkSoundEngine.Record.FindAll(line => line == "PostEvent Play_fail Lock").Count);
        Assert.True(key == null);
        Host.Frames(100);
        Assert.InRange(Quaternion.Angle(Quaternion.identity, doorLock.Door.transform.rotation), 90, 91);
        Assert.False(Shown("TextBoxes", 2));
        Assert.True(events.TutorialComplete);
    }

    [Fact]
    public void ClickingTheLeverLightsTheLighthouseAndSpawnsItsToken()
    {
        LightHouseController house = new GameObject("Lighthouse").AddComponent<LightHouseController>();
        house.LeverController = Lever();
        house.Light = new GameObject("Light");
        house.Light.SetActive(false);
        events.BeginGame();
        Host.Frames(2);
        Click();
        Host.Frames(20);

        // Clicking turns the lever root by 60 to 65 degrees within 20 frames, lights the
        // lighthouse and shows its token, while HintBoxes child 3 and TextBoxes child 6 end
        // hidden.
        Assert.InRange(Quaternion.Angle(Quaternion.identity, house.LeverController.transform.rotation), 60, 65);
        Assert.True(house.Light.activeSelf);
        Assert.True(events.LighthouseToken.activeSelf);
        Assert.False(Shown("HintBoxes", 3));
        Assert.False(Shown("TextBoxes", 6));
    }

    [Fact]
    public void LeverTurnsWhenAnInteractableTouchesIt()
    {
        LeverController lever = Lever();
        GameObject rock = Box("Rock", Vector3.one * 9);
        Host.Frame();
        Assert.False(lever.LeverToggled);
        // An untagged rock already on the trigger left the lever alone. Once the rock is tagged,
        // moving it away and back gives a fresh trigger entry, and that entry toggles the lever.
        rock.tag = "Interactable";
        Place(rock.transform);
        Place(rock.transform, lever.transform.GetChild(2));
        Assert.True(lever.LeverToggled);
    }

    static RuinsPuzzlePiece[] Ruins(RuinsPuzzle puzzle)
    {
        // Six pieces under the puzzle are numbered Position 1 to 6. Each piece sits at x = -20
        // with its trigger slot at x = -30 on the same row, rows are 10 apart along z, and the
        // slot's transform is the piece's CorrectPosition.
        RuinsPuzzlePiece[] pieces = new RuinsPuzzlePiece[6];
        for (int i = 0; i < 6; i++)
        {
            GameObject piece = Box("Piece" + i, new Vector3(-20, 0, -10 * i), false, puzzle.gameObject);
            piece.tag = "Interactable";
            piece.AddComponent<Rigidbody>();
            pieces[i] = piece.AddComponent<RuinsPuzzlePiece>();
            pieces[i].Position = i + 1;
            pieces[i].SnapTrigger = Box("Slot" + i, new Vector3(-30, 0, -10 * i), true);
            pieces[i].CorrectPosition = pieces[i].SnapTrigger.transform;
        }
        return pieces;
    }

    [Fact]
    public void SixthRuinsPieceCompletesTheRuinsAndSpawnsTheForestToken()
    {
        RuinsPuzzle puzzle = new GameObject("Ruins").AddComponent<RuinsPuzzle>();
        puzzle.PeachText = WorldTests.Speaker(new GameObject("Peach"));
        events.BeginGame();
        foreach (RuinsPuzzlePiece piece in Ruins(puzzle))
        {
            Place(piece, piece.CorrectPosition);
            Assert.Equal(piece.Position == 6, events.ForestToken.activeSelf);
        }

        Assert.Equal("GameText/RuinsCompleted", puzzle.PeachText.FilePath);
        Assert.False(Shown("HintBoxes", 0));
        Assert.False(Shown("TextBoxes", 3));
    }

    [Fact]
    public void RuinsPieceSnapsOnlyWhenItEntersInItsTurn()
    {
        RuinsPuzzle puzzle = new GameObject("Ruins").AddComponent<RuinsPuzzle>();
        RuinsPuzzlePiece[] pieces = Ruins(puzzle);
        // Piece 2 enters its slot before piece 1 is placed and keeps its Interactable tag. After
        // piece 1 snaps, piece 2 is still in its slot, but only leaving and re-entering snaps it,
        // which changes its tag to Untagged.
        Place(pieces[1], pieces[1].CorrectPosition);
        Place(pieces[0], pieces[0].CorrectPosition);
        Assert.Equal("Interactable", pieces[1].tag);

        Place(pieces[1]);
        Place(pieces[1], pieces[1].CorrectPosition);
        Assert.Equal("Untagged", pieces[1].tag);
    }

    [Fact]
    public void FourHatsTogetherInTheRuinsCompleteTheForest()
    {
        GameObject ruins = Box("RuinsTrigger", new Vector3(-20, 0, -20), true);
        ruins.AddComponent<RuinsTriggerHandler>();
        GameObject[] hats = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // The first hat is named exactly "ruins hat" and the rest "ruins hat1" to "ruins
            // hat3". All start inside the trigger, so only hat 0 is moved out and back in while
            // the other three stay.
            hats[i] = Box(i == 0 ? "ruins hat" : "ruins hat" + i, ruins.transform.position);
        }
        Place(hats[0].transform);
        Assert.False(events.ForestComplete);
        Place(hats[0].transform, ruins.transform);
        Assert.True(events.ForestComplete);
    }

    static TotemPiece[] Totem(int count)
    {
        GameObject dead = new GameObject("DeadTrees"), live = new GameObject("LiveTrees");
        live.SetActive(false);
        TotemPiece[] pieces = new TotemPiece[count];
        for (int i = 0; i < count; i++)
        {
            GameObject body = Box("Totem" + i, new Vector3(20, 0, -10 * i));
            body.AddComponent<Rigidbody>();
            // Each TotemPiece sits on a Core child of a Rigidbody body, and tests move the body
            // through transform.parent. Piece 0 starts Completed as the base, and each later piece
            // links to the Core of the piece below it.
            TotemPiece piece = pieces[i] = Box("Core", body.transform.position, false, body).AddComponent<TotemPiece>();
            piece.Completed = i == 0;
            piece.PrevTotemPiece = i > 0 ? pieces[i - 1].gameObject : null;
            piece.AllowedRotationDifference = 10;
            piece.SnapTrigger = Box("Slot" + i, new Vector3(30, 0, -10 * i), true);
            piece.CorrectPosition = piece.SnapTrigger.transform;
            piece.DeadTrees = dead;
            piece.LiveTrees = live;
        }
        return pieces;
    }

    [Fact]
    public void StackedTotemPlaysItsTextSpawnsTheLakeTokenAndShowsTheBridge()
    {
        TotemPuzzle puzzle = new GameObject("Totem").AddComponent<TotemPuzzle>();
        puzzle.PeachText = WorldTests.Speaker(new GameObject("Peach"));
        puzzle.bridge = new GameObject("Bridge");
        puzzle.bridge.SetActive(false);
        TotemPiece[] pieces = Totem(4);
        puzzle.Pieces = Array.ConvertAll(pieces, piece => piece.gameObject);
        foreach (TotemPiece piece in pieces)
        {
            Place(piece.transform.parent, piece.CorrectPosition);
        }
        Host.Frame();

        Assert.True(pieces[3].LiveTrees.activeSelf);
        Assert.Equal("GameText/TotemCompleted", puzzle.PeachText.FilePath);
        Assert.True(events.LakeToken.activeSelf);
        Assert.True(puzzle.bridge.activeSelf);
        Assert.False(Shown("HintBoxes", 2));
        Assert.False(Shown("TextBoxes", 5));
    }

    [Fact]
    public void TotemPieceWaitsForThePieceBelowAndMatchesAnglesHalfATurnApart()
    {
        TotemPiece[] pieces = Totem(3);
        Transform middle = pieces[1].transform.parent, top = pieces[2].transform.parent;
        // Both bodies share a 90 degree yaw. The top enters first, then the middle, and neither
        // completes: the top's lower piece is not done, and the middle's angle is not accepted.
        middle.rotation = top.rotation = Quaternion.Euler(0, 90, 0);
        Place(top, pieces[2].CorrectPosition);
        Place(middle, pieces[1].CorrectPosition);
        Assert.False(pieces[1].Completed || pieces[2].Completed);

        // The pieces stay in their slots and only rotate, so completion is rechecked while they
        // are inside. With the tolerance of 10, a yaw of 185 is accepted, five degrees off the
        // half turn the test name gives; the top stays incomplete at 90 even after the middle is
        // done.
        middle.rotation = Quaternion.Euler(0, 185, 0);
        Host.Frame();
        Assert.True(pieces[1].Completed);
        Assert.False(pieces[2].Completed);

        top.rotation = Quaternion.Euler(180, 0, 0);
        Host.Frame();
        Assert.True(pieces[2].Completed);
    }

    static GameObject[] Waterfall(int boulders)
    {
        GameObject blockers = new GameObject("ParticleBlockers");
        for (int i = 0; i < 3; i++)
        {
            Island.Child(blockers, "Blocker" + i, Vector3.zero);
        }
        new GameObject("WaterfallParticles");
        new GameObject("BlockageParticles");
        WorldTests.Speaker(new GameObject("WaterfallPeach"));
        Box("Waterfall", new Vector3(-20, 0, -20), true).AddComponent<WaterfallTrigger>();
        GameObject[] rocks = new GameObject[boulders];
        for (int i = 0; i < boulders; i++)
        {
            rocks[i] = Box("boulder" + i, Vector3.one * 50);
        }
        return rocks;
    }

    static string Blockers()
    {
        // One character per blocker, '+' for shown and '-' for hidden, then '~' while
        // WaterfallParticles can still be found. For example, "--+~" means only the third blocker
        // is shown and the particles are present.
        string shown = "";
        for (int i = 0; i < 3; i++)
        {
            shown += Shown("ParticleBlockers", i) ? "+" : "-";
        }
        return shown + (GameObject.Find("WaterfallParticles") ? "~" : "");
    }

    [Fact]
    public void WaterfallFlowsAgainOnceTheLastBoulderLeaves()
    {
        GameObject[] rocks = Waterfall(2);
        foreach (GameObject rock in rocks)
        {
            Place(rock.transform, GameObject.Find("Waterfall").transform);
        }
        foreach (GameObject rock in rocks)
        {
            Place(rock.transform);
        }

        Assert.Equal("---~", Blockers());
        Assert.Null(GameObject.Find("BlockageParticles"));
        Assert.True(events.WaterfallToken.activeSelf);
        Assert.Equal("GameText/WaterfallComplete", GameObject.Find("WaterfallPeach").GetComponent<TextHandler>().FilePath);
        Assert.Contains("PostEvent Stop_waterfall_blocked Waterfall", AkSoundEngine.Record);
        Assert.Contains("PostEvent Play_waterfall Waterfall", AkSoundEngine.Record);
    }

    [Theory]
    [InlineData(1, 0, "+++~")]
    [InlineData(2, 0, "--+~")]
    [InlineData(3, 2, "--+~")]
    [InlineData(5, 1, "-+-")]
    [InlineData(5, 0, "+--")]
    [InlineData(6, 1, "+--")]
    public void WaterfallBlockageFollowsTheBoulderCountFromTheFirstEntry(int entering, int leaving, string blockage)
    {
        // Each row pairs the boulders moved in with how many then move out. One boulder shows all
        // three blockers, two show only the third, and three in with two out matches two in. Five
        // in shows only the first with no WaterfallParticles left, four left after five shows only
        // the middle, and five left after six matches five in.
        GameObject[] rocks = Waterfall(entering);
        foreach (GameObject rock in rocks)
        {
            Place(rock.transform, GameObject.Find("Waterfall").transform);
        }
        for (int i = 0; i < leaving; i++)
        {
            Place(rocks[i].transform);
        }
        Assert.Equal(blockage, Blockers());
        Assert.False(events.WaterfallToken.activeSelf);
    }
}
