using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DialogueTests : Scene
{
    const string TwoLines = "Test/TwoLines";

    /// <summary>
    /// TwoLines is looked up under Resources in the output folder; the file is written there once,
    /// before any test.
    /// </summary>
    static DialogueTests()
    {
        string folder = Path.Combine(AppContext.BaseDirectory, "Resources", "Test");
        Directory.CreateDirectory(folder);
        File.WriteAllText(Path.Combine(folder, "TwoLines.txt"), "Hello there\nBye\n");
    }

    public DialogueTests()
    {
        SkipOpening();
    }

    [Fact]
    public void PeachSpeaksLineByLineWhenThePlayerComes()
    {
        TextHandler text = Speaker("Peach", new Vector3(0, 0.8f, 4), TwoLines);
        text.TypeSpeed = 0.04f;
        GameObject prompt = text.ContinueText = new GameObject("Continue");
        GameObject well = Trigger("WellTrigger");
        well.AddComponent<WellPeachHandler>().TalkingPeach = GameObject.Find("Peach");
        Host.Frame();
        // The player has not reached the well trigger at (0, 0, -3) yet, so nothing is typed.
        Assert.Equal("", text.TextBox.text);

        Player.transform.position = well.transform.position;
        Host.Frame();
        // At this TypeSpeed the text grows by two characters every second frame: "He", "He",
        // "Hell".
        Assert.Equal("He", text.TextBox.text);
        Host.Frame();
        Assert.Equal("He", text.TextBox.text);
        Host.Frame();
        Assert.Equal("Hell", text.TextBox.text);
        Host.Frames(10);
        Assert.Equal("Hello there", text.TextBox.text);
        Assert.True(prompt.activeSelf);
        Assert.False(text.FinishedSpeaking);
        Assert.Equal(new Vector3(0, 1.8f, 4), text.transform.position);
        Assert.Equal(0, Vector3.Angle(text.transform.forward, Camera.main.transform.position - text.transform.position), 1);

        // Fire1 is set back to 0 after one frame, so it reads as a single click.
        Input.SetAxis("Fire1", 1);
        Host.Frame();
        Input.SetAxis("Fire1", 0);
        Assert.Equal("By", text.TextBox.text);
        Assert.False(prompt.activeSelf);
        Assert.True(text.FinishedSpeaking);
        Host.Frames(5);
        Assert.Equal("Bye", text.TextBox.text);
        Assert.False(text.Playing);
        Assert.False(prompt.activeSelf);
    }

    [Fact]
    public void ClicksCountOnlyAtTheSpeakerOnAFinishedLineAndAutoTextGoesOnAlone()
    {
        TextHandler text = Speaker("Deer", new Vector3(0, 0.8f, 4), TwoLines);
        TextHandler auto = Speaker("Owl", new Vector3(10, 0, 0), TwoLines);
        text.PlayOnStart = auto.PlayOnStart = auto.AutoText = true;
        Input.SetAxis("Fire1", 1);
        Host.Frames(3);
        Input.SetAxis("Fire1", 0);
        Assert.Equal("Hello ", text.TextBox.text);
        Assert.Equal("Hell", auto.TextBox.text);

        Host.Frames(10);
        // Facing +x, the player no longer looks toward the Deer at z 4, so this click is not at
        // the speaker.
        Player.transform.rotation = Quaternion.Euler(0, 90, 0);
        Input.SetAxis("Fire1", 1);
        Host.Frame();
        Input.SetAxis("Fire1", 0);
        Assert.Equal("Hello there", text.TextBox.text);

        // AutoText goes on unclicked: after 70 more frames the first line still shows, and within
        // 15 it gives way to "Bye".
        Host.Frames(70);
        Assert.Equal("Hello there", auto.TextBox.text);
        Host.Frames(15);
        Assert.Equal("Bye", auto.TextBox.text);
        Assert.True(auto.FinishedSpeaking);
        Assert.Equal("Hello there", text.TextBox.text);
    }

    [Fact]
    public void CharacterSpeaksWhenTheMBottleArrives()
    {
        TextHandler text = Speaker("Sebastian", new Vector3(10, 0, 0), "GameText/OrangePunText");
        GameObject character = GameObject.Find("Sebastian");
        character.GetComponent<BoxCollider>().isTrigger = true;
        character.AddComponent<SebastianTriggerHandler>();
        GameObject bottle = new GameObject("Bottle");
        bottle.transform.position = new Vector3(20, 0, 0);
        bottle.AddComponent<BoxCollider>();
        Island.Child(bottle, "Cork", Vector3.zero);
        GameObject message = Island.Child(bottle, "Message", Vector3.zero);

        // Only a bottle named MBottle sets the character talking; a bottle by another name does
        // nothing.
        bottle.transform.position = character.transform.position;
        Host.Frame();
        Assert.Equal("", text.TextBox.text);
        bottle.name = "MBottle";
        // Moved away and back so the renamed bottle makes a new contact.
        bottle.transform.position = new Vector3(20, 0, 0);
        Host.Frame();
        bottle.transform.position = character.transform.position;
        Host.Frame();
        Assert.Equal("Or", text.TextBox.text);
        Assert.False(message.activeSelf);
    }

    [Fact]
    public void FruitExchangeAlternatesToTheEndAndCanStartAgain()
    {
        TextHandler banana = Speaker("Banana", new Vector3(-5, 0, 0), "");
        TextHandler orange = Speaker("Orange", new Vector3(5, 0, 0), "");
        FruitPunHandler puns = Trigger("FruitStand").AddComponent<FruitPunHandler>();
        puns.Banana = GameObject.Find("Banana");
        puns.Orange = GameObject.Find("Orange");
        TextHandler[] fruit = { banana, orange };
        var heard = new List<string>();
        void Listen(int frames, Vector3 at)
        {
            Player.transform.position = at;
            for (int i = 0; i < frames; i++)
            {
                int[] before = fruit.Select(t => t.TextBox.text.Length).ToArray();
                Host.Frame();
                // A line is counted when its text first reaches two characters, its first typing
                // step.
                heard.AddRange(fruit.Where((t, k) => t.TextBox.text.Length == 2 && before[k] != 2).Select(t => t.FilePath));
            }
        }

        // One frame at the stand, 40 away, then 400 back: nine alternating lines, Banana first.
        Listen(1, new Vector3(0, 0, -3));
        Listen(40, Vector3.zero);
        Listen(400, new Vector3(0, 0, -3));
        // Substring(9) strips the "GameText/" prefix.
        Assert.Equal(new[] { "BananaPunText", "OrangePunText", "BananaPunText2", "OrangePunText2", "BananaPunText3",
            "OrangePunText3", "BananaPunText4", "OrangePunText4", "BananaPunText5" }, heard.Select(f => f.Substring(9)));
        // Leaving and coming back after the last line starts again from the first Banana pun.
        Listen(1, Vector3.zero);
        Listen(2, new Vector3(0, 0, -3));
        Assert.Equal("GameText/BananaPunText", heard[9]);
    }

    static TextHandler Speaker(string name, Vector3 at, string file)
    {
        GameObject speaker = new GameObject(name);
        speaker.transform.position = at;
        speaker.AddComponent<BoxCollider>();
        GameObject words = Island.Child(speaker, name + "Text", Vector3.zero);
        FacingText facing = words.AddComponent<FacingText>();
        facing.SpeakingObject = speaker;
        facing.heightOffset = 1;
        TextHandler text = words.AddComponent<TextHandler>();
        text.TextBox = words.AddComponent<Text>();
        text.FilePath = file;
        return text;
    }

    static GameObject Trigger(string name)
    {
        GameObject trigger = new GameObject(name);
        trigger.transform.position = new Vector3(0, 0, -3);
        trigger.AddComponent<BoxCollider>().isTrigger = true;
        return trigger;
    }
}
