/*
 * Drives the menu components through simulated input and frames. The constructor wires a
 * MenuController to fresh Menu, QuitModal and side-panel objects. Each test then puts a collider
 * at the aim point, clicks, and checks what follows: menu state, sprites, the quit event, music
 * volume calls or the loaded scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Scene
{
    readonly MenuController menu;

    public MenuTests()
    {
        SkipOpening();
        // The side panel is named Controls. The side-panel test later expects GameObject.Find,
        // which only returns active objects, not to find it once another panel is selected.
        menu = new GameObject("MenuController").AddComponent<MenuController>();
        menu.Menu = new GameObject("Menu");
        menu.QuitModal = new GameObject("QuitModal");
        menu.CurrentSidePanel = new GameObject("Controls");
    }

    /// <summary>
    /// Puts a box collider at (0, 0.8, 3), the point the click tests treat as aimed at.
    /// </summary>
    static GameObject Aimed(string name)
    {
        GameObject obj = new GameObject(name);
        obj.transform.position = new Vector3(0, 0.8f, 3);
        obj.AddComponent<BoxCollider>();
        return obj;
    }

    /// <summary>
    /// The press is set only after one frame and reset without running another. Each Click
    /// therefore gives one frame of Fire1 at 1 and leaves the axis at 0, so the next Click rises
    /// from 0 again.
    /// </summary>
    static void Click()
    {
        Host.Frame();
        Input.SetAxis("Fire1", 1);
        Host.Frame();
        Input.SetAxis("Fire1", 0);
    }

    [Fact]
    public void PauseOpensTheMenuBeforeThePlayerAndClosesIt()
    {
        // With the player turned to face +x, the menu is expected 2 units ahead at height 1.6,
        // facing the same way.
        Player.transform.rotation = Quaternion.Euler(0, 90, 0);
        Input.PressButton("Pause");
        Host.Frame();
        Assert.True(menu.Menu.activeSelf && !menu.QuitModal.activeSelf);
        Assert.True(new Vector3(2, 1.6f, 0) == menu.Menu.transform.position);
        Assert.True(Vector3.right == menu.Menu.transform.forward);

        Input.PressButton("Pause");
        Host.Frame();
        Assert.False(menu.Menu.activeSelf);
    }

    [Fact]
    public void MenuClosesOnlyOnceTheHeadIsMoreThanFiveUnitsAway()
    {
        Input.PressButton("Pause");
        Host.Frame();
        Player.transform.position = new Vector3(0, 0, -2);
        Host.Frame();
        Assert.True(menu.Menu.activeSelf);
        // The menu stays open at z = -2 and closes at z = -3, which brackets the five-unit limit.
        Player.transform.position = new Vector3(0, 0, -3);
        Host.Frame();
        Assert.False(menu.Menu.activeSelf);
    }

    [Fact]
    public void AimedButtonHighlightsAndAClickSelectsItsSidePanel()
    {
        MenuButton old = new GameObject("ControlsButton").AddComponent<MenuButton>();
        menu.SelectedBtn = old.gameObject;
        GameObject button = Aimed("CreditsButton");
        Image image = button.AddComponent<Image>();
        MenuButton credits = button.AddComponent<MenuButton>();
        credits.Menu = menu;
        credits.SidePanel = new GameObject("Credits");
        credits.SidePanel.SetActive(false);
        credits.HighlightSprite = new Sprite();
        credits.SelectedSprite = new Sprite();
        old.gameObject.AddComponent<Image>();
        old.Selected = true;
        // The old button starts selected. One frame of aiming at the credits button swaps its
        // image to the highlight sprite before any click.
        Host.Frame();
        Assert.Same(credits.HighlightSprite, image.sprite);

        Click();
        Assert.Same(credits.SelectedSprite, image.sprite);
        Assert.True(credits.SidePanel.activeSelf && !GameObject.Find("Controls") && !old.Selected);
    }

    [Fact]
    public void QuitModalFlipsOnEachClickAndQuitQuits()
    {
        GameObject toggle = Aimed("QuitMenuButton");
        toggle.AddComponent<ToggleQuitModalButton>().QuitModal = menu.QuitModal;
        Click();
        Assert.False(menu.QuitModal.activeSelf);
        Click();
        Assert.True(menu.QuitModal.activeSelf);

        // The toggle is disabled so the next click reaches the quit button at the same aim point.
        // The handler is removed before the assert so this static event holds nothing from this
        // test.
        int quits = 0;
        System.Action quit = () => quits++;
        Application.quitting += quit;
        toggle.SetActive(false);
        Aimed("QuitButton").AddComponent<QuitButton>();
        Click();
        Application.quitting -= quit;
        Assert.Equal(1, quits);
    }

    [Fact]
    public void MusicToggleMutesAndRestoresTheMusic()
    {
        new GameObject("AudioController").AddComponent<AudioController>();
        GameObject music = Aimed("MusicToggle");
        Toggle box = music.AddComponent<Toggle>();
        music.AddComponent<MusicToggle>();
        Click();
        Assert.True(box.isOn);
        Click();
        Assert.False(box.isOn);
        // Clicks alternate the volume parameter between 0 (box checked) and 50 (unchecked).
        Assert.Equal(new[] { "SetRTPCValue Volume_Control 0", "SetRTPCValue Volume_Control 50" }, AkSoundEngine.Record);
    }

    [Fact]
    public void PlayButtonTogglesTheMenuAndLeavesOnlyFromTheBoat()
    {
        PlayButton play = Aimed("PlayButton").AddComponent<PlayButton>();
        Click();
        Assert.True(menu.Menu.activeSelf);
        Assert.Equal("", SceneManager.GetActiveScene().name);
        play.BoatScene = true;
        Click();
        Assert.False(menu.Menu.activeSelf);
        Assert.Equal("Island", SceneManager.GetActiveScene().name);
        Assert.Equal(new[] { "StopAll" }, AkSoundEngine.Record);
    }
}
