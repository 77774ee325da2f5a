/*
 * Checks player movement, respawn, highlighting and input mapping through simulated frames and
 * axis values. Most tests skip the opening first. The VR tests also disable the desktop controller
 * and give the VR controller the player's first child as its head. Read sets an axis to each value
 * in turn and calls a reader after each, with no frame in between, so press detection and dead
 * zones are tested on their own.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : Scene
{
    Transform Head => Player.transform.GetChild(0);

    void FreeVr()
    {
        SkipOpening();
        Player.GetComponent<FPNonVRController>().active = false;
        Player.GetComponent<VRController>().vrHead = Head.gameObject;
    }

    static GameObject Box(string tag, Vector3 position, bool trigger = false)
    {
        GameObject box = new GameObject(tag) { tag = tag };
        box.transform.position = position;
        box.AddComponent<BoxCollider>().isTrigger = trigger;
        return box;
    }

    /// <summary>
    /// Returns one result per value, in order. Each reading sees the axis change from the value
    /// before it.
    /// </summary>
    static T[] Read<T>(string axis, Func<T> read, params float[] values)
    {
        return values.Select(v => { Input.SetAxis(axis, v); return read(); }).ToArray();
    }

    [Fact]
    public void DesktopPlayerWalksAlongItsHeadingTurnsWithTheMouseAndJumpsWhenGrounded()
    {
        SkipOpening();
        Box("Ground", new Vector3(0, -1, 0)).transform.localScale = new Vector3(50, 1, 50);
        Host.Frame();
        // Facing +x, ten frames of forward input move the player 1 unit along x, 0.1 a frame, and
        // none along z.
        Player.transform.rotation = Quaternion.Euler(0, 90, 0);
        Input.SetAxis("Vertical", 1);
        Host.Frames(10);

        Assert.Equal(1f, Player.transform.position.x, 3);
        Assert.Equal(0f, Player.transform.position.z, 3);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);

        Input.SetAxis("Vertical", 0);
        // One frame of Mouse X at 1 turns the player 4 degrees, from 90 to 94, and the jump gives
        // an upward velocity above 1.
        Input.SetAxis("Mouse X", 1);
        Input.SetAxis("Jump", 1);
        Input.SetKey(KeyCode.Escape, true);
        Host.Frame();

        Assert.Equal(94f, Player.transform.eulerAngles.y, 3);
        Assert.True(Player.GetComponent<Rigidbody>().velocity.y > 1f);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        // The reticle is drawn last, at (960, 540) with a 12 by 12 size. After Escape is released
        // the cursor stays unlocked until a click locks it again.
        Assert.Equal((new Rect(960, 540, 12, 12), Player.GetComponent<FPNonVRController>().reticleTexture), GUI.Drawn.Last());

        Input.SetKey(KeyCode.Escape, false);
        Host.Frame();
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Click();
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
    }

    [Fact]
    public void FrozenDesktopPlayerIgnoresInput()
    {
        SkipOpening();
        Host.Frame();
        Player.GetComponent<FPNonVRController>().FreezeAllMovement = true;
        Input.SetAxis("Vertical", 1);
        Input.SetAxis("Mouse X", 1);
        Input.SetAxis("Mouse Y", 1);
        Host.Frames(5);

        Assert.Equal(Vector3.zero, Player.transform.position);
        Assert.Equal(Quaternion.identity, Player.transform.rotation);
        Assert.Equal(Quaternion.identity, Head.localRotation);
    }

    [Fact]
    public void PlayerInWaterRespawnsAtTheLastZoneCheckpointAQuarterSecondLater()
    {
        SkipOpening();
        // The player enters the forest zone trigger before the water, making its checkpoint the
        // target. The player is still in the water after 10 frames and at (-52.9, 0, -60.8),
        // facing 10.312 degrees, by frame 15.
        Box("ZoneForest", Vector3.zero, true);
        Box("water", new Vector3(0, 0, 10), true);
        Host.Frame();
        Player.transform.position = new Vector3(0, 0, 10);
        Host.Frames(10);

        Assert.Equal(new Vector3(0, 0, 10), Player.transform.position);

        Host.Frames(5);

        Assert.Equal(new Vector3(-52.9f, 0, -60.8f), Player.transform.position);
        Assert.Equal(10.312f, Player.transform.eulerAngles.y, 2);
    }

    [Fact]
    public void LeavingTheBoundaryOrTouchingRespawnTriggersSendsThePlayerBack()
    {
        Vector3 dock = new Vector3(-102.26f, 0.31f, -105.3f);
        SkipOpening();
        // The boundary is a 10-unit cube at the origin, so z = 50 is outside it. Leaving it and
        // touching the respawn trigger both send the player to the dock, while the boat trigger
        // lifts the player 5 units in place.
        Box("WorldBoundary", Vector3.zero, true).transform.localScale = Vector3.one * 10;
        Box("Respawn", new Vector3(20, 0, 0), true).AddComponent<RespawnTrigger>();
        Box("BoatRespawn", new Vector3(40, 0, 0), true).AddComponent<BoatRespawnTrigger>();
        Host.Frame();

        Player.transform.position = new Vector3(0, 0, 50);
        Host.Frames(15);
        Assert.Equal(dock, Player.transform.position);

        Player.transform.position = new Vector3(20, 0, 0);
        Host.Frames(15);
        Assert.Equal(dock, Player.transform.position);

        Player.transform.position = new Vector3(40, 0, 0);
        Host.Frames(15);
        Assert.Equal(new Vector3(40, 5, 0), Player.transform.position);
    }

    [Fact]
    public void VrPlayerWalksWithTheHeadAndTheToggleSwitchesToSmoothTurningForNextStart()
    {
        GameSettings.SmoothRotationOn = false;
        FreeVr();
        Host.Frame();
        // VR forward input follows the head's yaw. Ten frames at 1 with the head turned 90 degrees
        // move the player 0.6 along x, 0.06 a frame.
        Head.localRotation = Quaternion.Euler(0, 90, 0);
        Input.SetAxis("Vertical", 1);
        Host.Frames(10);

        Assert.Equal(0.6f, Player.transform.position.x, 3);
        Assert.Equal(0f, Player.transform.position.z, 3);

        Input.SetAxis("Vertical", 0);
        Head.localRotation = Quaternion.identity;
        GameObject toggle = Box("Settings", Player.transform.position + new Vector3(0, 0.8f, 3));
        toggle.AddComponent<UnityEngine.UI.Toggle>();
        toggle.AddComponent<SmoothRotationToggle>();
        Host.Frames(3);
        // The toggle sits 3 ahead at height 0.8. Once it is clicked, one frame of Mouse X turns
        // the player a smooth 4 degrees instead of a snap.
        Input.SetAxis("Fire1", 1);
        Host.Frames(3);
        Input.SetAxis("Fire1", 0);
        Input.SetAxis("Mouse X", 1);
        Host.Frame();

        Assert.True(toggle.GetComponent<UnityEngine.UI.Toggle>().isOn);
        Assert.True(GameSettings.SmoothRotationOn);
        Assert.Equal(4f, Player.transform.eulerAngles.y, 3);

        // The island is rebuilt to check that the setting reaches a fresh VRController, whose
        // SharpRotation starts off. The static setting is then reset for later tests.
        Host.Reset();
        Island.Build();
        Host.Frame();

        Assert.False(GameObject.Find("NVRPlayer").GetComponent<VRController>().SharpRotation);
        GameSettings.SmoothRotationOn = false;
    }

    [Fact]
    public void VrSnapTurnsWaitRotateDelayFramesWhileHeldAndRestartOnRelease()
    {
        GameSettings.SmoothRotationOn = false;
        FreeVr();
        Input.SetAxis("Mouse X", 1);
        // A held stick snaps 30 degrees at once and holds through ten more frames. It snaps again
        // on the eleventh, and a one-frame release lets the opposite turn happen immediately.
        Host.Frame();
        Assert.Equal(30f, Player.transform.eulerAngles.y, 3);

        Host.Frames(10);
        Assert.Equal(30f, Player.transform.eulerAngles.y, 3);

        Host.Frame();
        Assert.Equal(60f, Player.transform.eulerAngles.y, 3);

        Input.SetAxis("Mouse X", 0);
        Host.Frame();
        Input.SetAxis("Mouse X", -1);
        Host.Frame();
        Assert.Equal(30f, Player.transform.eulerAngles.y, 3);
    }

    [Fact]
    public void AimedInteractableIsHighlightedOrangeUnderGlueAndGetsItsOwnMaterialBack()
    {
        SkipOpening();
        GameObject box = Box("Interactable", new Vector3(0, 0.8f, 4));
        box.AddComponent<MeshRenderer>().materials = new[] { new Material(Shader.Find("Rock")) };
        box.AddComponent<InteractableObject>();
        // After two frames the box is the object in sight. Its shader becomes the highlight
        // shader, then the orange one with glue on, and turning away restores Rock.
        Host.Frames(2);

        Assert.Equal(box, Player.GetComponent<PlayerRaycast>().ObjectInSight);
        Assert.Equal("Custom/StandardHighlight", box.GetComponent<Renderer>().material.shader.name);

        Input.PressButton("GlueButton");
        Host.Frames(2);
        Assert.Equal("Custom/StandardHighlightOrange", box.GetComponent<Renderer>().material.shader.name);

        Player.transform.rotation = Quaternion.Euler(0, 180, 0);
        Host.Frame();
        Assert.Equal("Rock", box.GetComponent<Renderer>().material.shader.name);
    }

    [Fact]
    public void AimedTextWithNoRendererTurnsItsBubbleOrangeUnderGlueAndBack()
    {
        SkipOpening();
        GameObject bubble = new GameObject("Bubble");
        bubble.transform.position = new Vector3(0, 0.8f, 4);
        bubble.AddComponent<FacingText>().SpeakingObject = bubble;
        // The collider is on the Words child and the renderer on the Back child, so the highlight
        // must reach a renderer outside the aimed collider's object.
        GameObject words = Island.Child(bubble, "Words", Vector3.zero);
        words.AddComponent<BoxCollider>();
        words.AddComponent<TextHandler>().TextBox = words.AddComponent<Text>();
        Renderer back = Island.Child(bubble, "Back", Vector3.zero).AddComponent<MeshRenderer>();
        back.materials = new[] { new Material(Shader.Find("Bubble")) };
        Host.Frames(2);
        Assert.Equal("Custom/StandardHighlight", back.material.shader.name);

        Input.PressButton("GlueButton");
        Host.Frames(2);
        Assert.Equal("Custom/StandardHighlightOrange", back.material.shader.name);

        Input.PressButton("GlueButton");
        Host.Frames(2);
        Assert.Equal("Custom/StandardHighlight", back.material.shader.name);
    }

    [Fact]
    public void LeverHighlightsOnlyCloserThanItsMinDistanceToTurn()
    {
        SkipOpening();
        GameObject lever = Box("Highlightable", new Vector3(0, 0.8f, 7.2f));
        lever.name = "LeverObject";
        lever.AddComponent<MeshRenderer>();
        new GameObject("LighthouseLever").AddComponent<LeverController>().LeverObject = lever;
        HighlightTargetedObject highlight = Player.GetComponent<HighlightTargetedObject>();
        Host.Frames(2);
        Assert.Null(highlight.HighlightedObject);

        // The lever 7.2 ahead is not highlighted from the origin, but it is from z = 0.5, 6.7
        // away.
        Player.transform.position = new Vector3(0, 0, 0.5f);
        Host.Frame();
        Assert.Equal(lever, highlight.HighlightedObject);
    }

    [Fact]
    public void SprintAndClickCountOnlyTheFrameTheAxisReaches0Point9()
    {
        // Reading 0 first clears any press state left from earlier reads.
        Read("Fire3", InputManager.GetSprintBtnPressed, 0);
        Read("Fire1", InputManager.GetLeftMousePressedDown, 0);

        // 0.89 stays below the threshold and 0.91 counts. 1 is the same hold, 0.5 releases it, and
        // 0.95 counts again.
        Assert.Equal(new[] { false, true, false, false, true },
            Read("Fire3", InputManager.GetSprintBtnPressed, 0.89f, 0.91f, 1, 0.5f, 0.95f));
        Assert.Equal(new[] { false, true, false, false, true },
            Read("Fire1", InputManager.GetLeftMousePressedDown, 0.89f, 0.91f, 1, 0.5f, 0.95f));
    }

    [Fact]
    public void SprintToggledByFire3LastsUntilMovementStops()
    {
        SkipOpening();
        Host.Frame();
        Input.SetAxis("Vertical", 1);
        Input.SetAxis("Fire3", 1);
        Host.Frames(10);
        Assert.Equal(2f, Player.transform.position.z, 3);

        // Sprinting gives 0.2 a frame. After a one-frame stop, walking with Fire3 at 0 adds only 1
        // unit over ten frames, so the sprint ended with the stop.
        Input.SetAxis("Vertical", 0);
        Input.SetAxis("Fire3", 0);
        Host.Frame();
        Input.SetAxis("Vertical", 1);
        Host.Frames(10);
        Assert.Equal(3f, Player.transform.position.z, 3);
    }

    [Fact]
    public void SticksBeyond0Point2AndScrollBeyond0Point1OverrideMouseAndPushPull()
    {
        Input.SetAxis("Mouse X", 1);
        Input.SetAxis("Mouse Y", -1);
        Input.SetAxis("PushAway", 1);
        Input.SetAxis("PullTowards", 0.25f);

        // Right-stick values of ±0.19 fall back to the mouse axes, while ±0.21 pass through.
        // Scroll values of ±0.09 fall back to PushAway minus PullTowards (1 − 0.25 = 0.75), while
        // ±0.11 pass through.
        Assert.Equal(new[] { 1, 1, 0.21f, -0.21f },
            Read("Right Stick X", InputManager.GetPlayerHorizontalLook, 0.19f, -0.19f, 0.21f, -0.21f));
        Assert.Equal(new[] { -1, -1, 0.21f, -0.21f },
            Read("Right Stick Y", InputManager.GetPlayerVerticalLook, 0.19f, -0.19f, 0.21f, -0.21f));
        Assert.Equal(new[] { 0.75f, 0.75f, 0.11f, -0.11f },
            Read("Mouse ScrollWheel", InputManager.GetObjectForwardMovement, 0.09f, -0.09f, 0.11f, -0.11f));
    }

    [Fact]
    public void EyePitchStopsAt60DegreesEitherWay()
    {
        SkipOpening();
        Input.SetAxis("Mouse Y", 1);
        Host.Frames(20);
        // Mouse Y up pitches the head to 300 degrees, which is −60 in Unity's 0 to 360 euler form.
        // Down input stops at 60, and the body stays at 0 pitch.
        Assert.Equal(300f, Head.localEulerAngles.x, 2);

        Input.SetAxis("Mouse Y", -1);
        Host.Frames(40);
        Assert.Equal(60f, Head.localEulerAngles.x, 2);
        Assert.Equal(0f, Player.transform.eulerAngles.x, 3);
    }
}
