using UnityEngine;
using Xunit;

public class OpeningTests : Scene
{
    [Fact]
    public void OpeningHandsThePlayerBackAtTheDock()
    {
        GameObject opening = GameObject.Find("StartGameHandler");
        GameObject deer = GameObject.Find("Deertra");
        Host.Frames(3000);

        Assert.False(opening.activeSelf);
        Assert.True(deer.activeSelf);
        Assert.Equal(new Vector3(-102.26f, 0.31f, -105.3f), Player.transform.position);
        Assert.Equal(86.71f, Player.transform.eulerAngles.y, 2);
        Assert.False(Player.GetComponent<FPNonVRController>().FreezeAllMovement);
        Assert.False(Player.GetComponent<VRController>().FreezeAllMovement);
        Assert.True(BoundaryTrigger.Started);
    }
}
