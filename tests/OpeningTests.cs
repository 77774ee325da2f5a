/*
 * Runs the scene's opening sequence without calling SkipOpening. It checks where the opening
 * leaves the lights, deer, player and boundary flag, both when the start animation plays and when
 * it is turned off.
 */
using UnityEngine;
using Xunit;

public class OpeningTests : Scene
{
    [Fact]
    public void OpeningHandsThePlayerBackAtTheDock()
    {
        // Started is static, so it is cleared first to show this run sets it.
        BoundaryTrigger.Started = false;
        GameObject opening = GameObject.Find("StartGameHandler");
        GameObject deer = GameObject.Find("Deertra");
        Transform lights = GameObject.Find("StartGameLights").transform;
        Transform waypoint = GameObject.Find("StartGameWaypoints").transform.GetChild(3);
        float ground = waypoint.position.y;
        // After 3000 frames, all four lights are expected out. The fourth waypoint's recorded
        // original height should be 150 to 150.2 above where it started, and the player should
        // stand at the dock, unfrozen.
        Host.Frames(3000);

        for (int i = 0; i < 4; i++)
        {
            Assert.True(lights.GetChild(i).GetComponent<Light>().intensity <= 0);
        }
        Assert.InRange(waypoint.GetComponent<WaypointHandler>().originalPos.y - ground, 150, 150.2f);

        Assert.False(opening.activeSelf);
        Assert.True(deer.activeSelf);
        Assert.Equal(new Vector3(-102.26f, 0.31f, -105.3f), Player.transform.position);
        Assert.Equal(86.71f, Player.transform.eulerAngles.y, 2);
        Assert.False(Player.GetComponent<FPNonVRController>().FreezeAllMovement);
        Assert.False(Player.GetComponent<VRController>().FreezeAllMovement);
        Assert.True(BoundaryTrigger.Started);
    }

    [Fact]
    public void SkippedOpeningFreesThePlayerAtOnce()
    {
        BoundaryTrigger.Started = false;
        GameObject opening = GameObject.Find("StartGameHandler");
        // With the animation off, two frames should free the player without moving them.
        opening.GetComponent<StartGameHandler>().PlayStartAnimation = false;
        Vector3 start = Player.transform.position;
        Host.Frames(2);

        Assert.False(opening.activeSelf);
        Assert.Equal(start, Player.transform.position);
        Assert.False(Player.GetComponent<FPNonVRController>().FreezeAllMovement);
        Assert.False(Player.GetComponent<VRController>().FreezeAllMovement);
        Assert.True(BoundaryTrigger.Started);
    }
}
