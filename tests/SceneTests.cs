/*
 * Scene-flow tests. The constructor skips the opening, each test builds one handler and moves the
 * player or presses input, and the test reads the requested scene through Asked and the posted
 * sounds through AkSoundEngine.Record.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SceneTests : Scene
{
    public SceneTests()
    {
        SkipOpening();
    }

    /// <summary>
    /// The active scene's name serves as the last load the code asked for; the tests expect an
    /// empty name before any request.
    /// </summary>
    static string Asked => SceneManager.GetActiveScene().name;

    static GameObject Trigger(string name, Vector3 at)
    {
        GameObject obj = new GameObject(name);
        obj.transform.position = at;
        obj.AddComponent<BoxCollider>().isTrigger = true;
        return obj;
    }

    [Fact]
    public void PauseOnTheBoatStopsTheSoundAndAsksForTheIsland()
    {
        new GameObject("BoatSceneHandler").AddComponent<BoatSceneHandler>();
        Host.Frame();
        Assert.Equal("", Asked);
        Input.PressButton("Pause");
        Host.Frame();
        Assert.Equal("Island", Asked);
        Assert.Equal(new[] { "StopAll" }, AkSoundEngine.Record);
    }

    [Fact]
    public void BoatTurnsLevelAtItsSpeed()
    {
        BoatHandler boat = new GameObject("Boat").AddComponent<BoatHandler>();
        boat.BoatSpeed = 10;
        boat.transform.rotation = Quaternion.Euler(10, 0, 0);
        Host.Frames(50);
        // The boat starts with 10 degrees of pitch. After 50 frames it is within 0.1 degrees of a
        // 10 degree yaw, so the pitch is gone.
        Assert.InRange(Quaternion.Angle(Quaternion.Euler(0, 10, 0), boat.transform.rotation), 0, 0.1f);
    }

    [Fact]
    public void EndTriggersAnswerThePlayerWithTheBlenderAndTheCredits()
    {
        // Three triggers lie 5 units apart along z, and the player is moved into each in turn with
        // one frame apiece. The first asks for Island Blender, the second hides EndCredits, and
        // the third asks for BoatMenu; two StopAll posts are recorded in all.
        Trigger("EndGame", new Vector3(0, 0, 5)).AddComponent<EndGameHandler>();
        GameObject credits = new GameObject("EndCredits");
        Trigger("Credits", new Vector3(0, 0, 10)).AddComponent<EndCreditsTriggerHandler>().EndCredits = credits;
        Trigger("CreditsEnd", new Vector3(0, 0, 15)).AddComponent<EndCreditsTriggerHandler1>();
        Player.transform.position = new Vector3(0, 0, 5);
        Host.Frame();
        Assert.Equal("Island Blender", Asked);
        Player.transform.position = new Vector3(0, 0, 10);
        Host.Frame();
        Assert.False(credits.activeSelf);
        Player.transform.position = new Vector3(0, 0, 15);
        Host.Frame();
        Assert.Equal("BoatMenu", Asked);
        Assert.Equal(new[] { "StopAll", "StopAll" }, AkSoundEngine.Record);
    }

    [Fact]
    public void BlenderShowsOnEntryAndTheDeersLastLineLeadsToTheEnd()
    {
        TextHandler deerLine = new GameObject("EvilDeer").AddComponent<TextHandler>();
        deerLine.TextBox = deerLine.gameObject.AddComponent<Text>();
        deerLine.FilePath = "GameText/RuinsCompleted";
        BlenderTriggerHandler blender = Trigger("BlenderTrigger", Vector3.zero).AddComponent<BlenderTriggerHandler>();
        blender.EvilDeerHandler = deerLine;
        blender.Blender = new GameObject("Blender");
        blender.Blender.SetActive(false);
        blender.EvilFruit = blender.GiantEvilDeer = blender.CardboardHolder = new GameObject("Props");
        // The player starts at the origin, inside the trigger, so this frame is an entry: the
        // blender shows and no sound is posted.
        Host.Frame();
        Assert.True(blender.Blender.activeSelf);
        Assert.Empty(AkSoundEngine.Record);

        // Finishing the deer's line stops all sound, starts the playlist and moves the player to
        // the fixed spot asserted below. After 2000 more frames no scene has been asked for yet,
        // and the next frame asks for IslandEnd.
        deerLine.Play();
        Host.Frame();
        Assert.Equal(new[] { "StopAll", "PostEvent Play_the_juicer_playlist BlenderTrigger" }, AkSoundEngine.Record);
        Assert.True(new Vector3(156.09f, 123.37f, -83.19f) == Player.transform.position);
        Host.Frames(2000);
        Assert.Equal("", Asked);
        Host.Frame();
        Assert.Equal("IslandEnd", Asked);
    }

    [Fact]
    public void EndCameraZoomsOutAfterItsPause()
    {
        EndAnimationHandler zoom = new GameObject("EndCamera").AddComponent<EndAnimationHandler>();
        // With a pause of 3 and a speed of 1, the camera stays at the origin for three frames and
        // moves by (-0.02, 0, 0.02) on the fourth; Vector3 == compares within a small tolerance.
        zoom.PauseBeforeZoom = 3;
        zoom.ZoomOutSpeed = 1;
        Host.Frames(3);
        Assert.True(Vector3.zero == zoom.transform.position);
        Host.Frame();
        Assert.True(new Vector3(-0.02f, 0, 0.02f) == zoom.transform.position);
    }

    [Fact]
    public void DeerWalksItsTwoUnitsThenTurnsItsHeadAndSpeaks()
    {
        GameObject deer = new GameObject("Deer");
        Animator animator = deer.AddComponent<Animator>();
        DeerTransition walk = deer.AddComponent<DeerTransition>();
        walk.text = new GameObject("DeerText");
        // After one frame the Walk trigger is set, the text is still hidden, and z is already
        // -1.99 to three places. After 200 more frames the head turn has been triggered and the
        // text shows.
        Host.Frame();
        Assert.Equal("Walk", animator.LastTrigger);
        Assert.False(walk.text.activeSelf);
        Assert.Equal(-1.99f, deer.transform.position.z, 3);

        Host.Frames(200);
        Assert.Equal("HeadTurnLeft", animator.LastTrigger);
        Assert.True(walk.text.activeSelf);
    }
}
