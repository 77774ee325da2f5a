/*
 * World tests. Areas, which PuzzleTests also uses, frees the player, builds four hidden hint boxes
 * and seven hidden speaker text boxes, and gives the EventSystem's WorldEvents four hidden tokens
 * in front of the player. The tests cover picking up a spawned token, the four hint zones and the
 * gate deer's hint.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldTests : Scene
{
    readonly WorldEvents events;

    public WorldTests()
    {
        events = Areas();
    }

    // A free player, the hidden area boxes and the hidden tokens in front of the player.
    internal static WorldEvents Areas()
    {
        SkipOpening();
        GameObject hints = new GameObject("HintBoxes"), texts = new GameObject("TextBoxes");
        for (int i = 0; i < 7; i++)
        {
            // Each of the seven text boxes is a speaker, and only indices 0 to 3 also get a hint
            // box.
            Speaker(Island.Child(texts, "TextBox" + i, Vector3.zero)).gameObject.SetActive(false);
            if (i < 4)
            {
                Island.Child(hints, "HintBox" + i, Vector3.zero).SetActive(false);
            }
        }
        WorldEvents events = GameObject.Find("EventSystem").GetComponent<WorldEvents>();
        events.LighthouseToken = Token("lighthouse token");
        events.ForestToken = Token("forest token");
        events.WaterfallToken = Token("waterfall token");
        events.LakeToken = Token("island token");
        return events;
    }

    internal static TextHandler Speaker(GameObject obj)
    {
        obj.AddComponent<FacingText>().SpeakingObject = obj;
        TextHandler text = obj.AddComponent<TextHandler>();
        text.TextBox = obj.AddComponent<Text>();
        return text;
    }

    static GameObject Token(string name)
    {
        // Tokens sit at (0, 0.8, 4), in front of the player, and stay hidden until spawned.
        GameObject token = Interactable(name, new Vector3(0, 0.8f, 4));
        token.AddComponent<TokenHandler>();
        token.SetActive(false);
        return token;
    }

    // Around the player; its deer: one shown, the zone's own hidden.
    static Transform Zone<T>() where T : Component
    {
        GameObject zone = new GameObject(typeof(T).Name);
        zone.AddComponent<BoxCollider>().isTrigger = true;
        // dynamic resolves HintTimer, DeerIndex and AllDeerContainer at run time, so the four zone
        // types need only share these member names; a missing member throws when this runs.
        dynamic hint = zone.AddComponent<T>();
        hint.HintTimer = 10;
        hint.DeerIndex = 1;
        // Deer1, at DeerIndex 1, is the zone's own deer and starts hidden. The zone is named after
        // its type, which the hint test matches against.
        GameObject deer = hint.AllDeerContainer = Island.Child(zone, "Deer", Vector3.zero);
        Island.Child(deer, "Deer0", Vector3.zero);
        Island.Child(deer, "Deer1", Vector3.zero).SetActive(false);
        return deer.transform;
    }

    [Fact]
    public void PickingUpASpawnedTokenCompletesItsAreaAfterAViewOfTheGate()
    {
        GameObject platform = Player.GetComponent<LookAtGate>().GatePlatform;
        events.BeginGame();
        Assert.True(GameObject.Find("HintBoxes").transform.GetChild(3).gameObject.activeSelf);
        Assert.True(GameObject.Find("TextBoxes").transform.GetChild(3).gameObject.activeSelf);

        events.SpawnForestToken();
        // Five frames after spawning, the token has risen above its starting height of 0.8.
        Host.Frames(5);
        Assert.True(events.ForestToken.transform.position.y > 0.8f);

        Click();
        Assert.False(events.ForestToken.activeSelf);
        Assert.True(events.ForestComplete);
        Assert.True(platform.activeSelf);
        // The pickup moves the player to the gate view. After 498 more frames the platform still
        // shows, and the next frame hides it and puts the player back at the origin.
        Assert.Equal(new Vector3(41.958f, 2.229f, -122.684f), Player.transform.position);
        Host.Frames(498);
        Assert.True(platform.activeSelf);
        Host.Frame();
        Assert.False(platform.activeSelf);
        Assert.Equal(Vector3.zero, Player.transform.position);
    }

    [Theory]
    [InlineData("Forest")]
    [InlineData("Lake")]
    [InlineData("Lighthouse")]
    [InlineData("Waterfall")]
    public void HintZoneShowsItsDeerAloneAfterItsTimerUnlessItsAreaIsComplete(string area)
    {
        Transform[] zones = { Zone<HintZoneForest>(), Zone<HintZoneLake>(), Zone<HintZoneLighthouse>(), Zone<HintZoneWaterfall>() };
        // Eleven frames pass the timer of 10, then one area is completed through its WorldEvents
        // method; for example, "Forest" calls CompleteForest. Right after that, every zone's own
        // deer is still hidden.
        Host.Frames(11);
        typeof(WorldEvents).GetMethod("Complete" + area).Invoke(events, null);
        foreach (Transform deer in zones)
        {
            Assert.False(deer.GetChild(1).gameObject.activeSelf);
        }

        // One frame later, zones of open areas show their own deer in place of Deer0, while the
        // completed area's zone keeps Deer0 and hides its own.
        Host.Frame();
        foreach (Transform deer in zones)
        {
            bool open = deer.parent.name != "HintZone" + area;
            Assert.Equal(open, deer.GetChild(1).gameObject.activeSelf);
            Assert.Equal(!open, deer.GetChild(0).gameObject.activeSelf);
        }
    }

    [Fact]
    public void GateDeerGivesTheLighthouseHintOnceAndOnlyAfterTheTutorial()
    {
        GameObject gate = new GameObject("GateTrigger");
        gate.transform.position = new Vector3(0, 0, -5);
        gate.AddComponent<BoxCollider>().isTrigger = true;
        gate.AddComponent<GateTriggerHandler>();
        GameObject box = GameObject.Find("TextBoxes").transform.GetChild(2).gameObject;

        // There are three passes, each a fresh entry with the box hidden. Pass 0 comes before the
        // tutorial is complete and shows nothing, pass 1 shows the box, and pass 2 does not show
        // it again.
        for (int pass = 0; pass < 3; pass++)
        {
            events.TutorialComplete = pass > 0;
            box.SetActive(false);
            Player.transform.position = gate.transform.position;
            Host.Frame();
            Assert.Equal(pass == 1, box.activeSelf);
            Player.transform.position = Vector3.zero;
            Host.Frame();
        }
        Assert.Equal("GameText/DeerHintLighthouse", box.GetComponent<TextHandler>().FilePath);
    }
}
