using UnityEngine;
using Xunit;

public class DayNightTests : Scene
{
    readonly DayNightCycle day;
    readonly GameObject moons;

    public DayNightTests()
    {
        day = GameObject.Find("EventSystem").GetComponent<DayNightCycle>();
        moons = GameObject.Find("Moons");
    }

    [Fact]
    public void DayRunsTheSunAndNightShowsMoonsFirefliesAndTheTurningBeam()
    {
        GameObject lighthouse = new GameObject("LightHouseTop");
        lighthouse.AddComponent<SpinningLight>();
        GameObject beam = Island.Child(lighthouse, "Beam", Vector3.zero);
        beam.SetActive(false);
        GameObject flies = GameObject.Find("FireflySpawns");
        day.sun.intensity = 2;
        // With a 10-second day one frame moves the clock from 0.375 to 0.377, the step checked
        // below.
        day.secondsInFullDay = 10;
        day.currentTimeOfDay = 0.375f;
        Host.Frame();

        Assert.Equal(0, Quaternion.Angle(Quaternion.Euler(45, 170, 0), day.sun.transform.localRotation));
        Assert.Equal(2, day.sun.intensity);
        Assert.Equal(0.377f, day.currentTimeOfDay, 5);
        Assert.False(moons.activeSelf || flies.activeSelf || beam.activeSelf);

        day.currentTimeOfDay = 0.8f;
        Host.Frames(2);
        Assert.True(moons.activeSelf && flies.activeSelf && beam.activeSelf);
        Assert.Equal(0, day.sun.intensity);
        Assert.Equal(201, day.moon.range);
        Assert.InRange(lighthouse.transform.eulerAngles.y, 0.01f, 1);
    }

    [Theory]
    [InlineData(0.24f)]
    [InlineData(0.74f)]
    public void SunIsHalfStrengthMidDawnAndDuskAndTheMoonIsLeftAlone(float time)
    {
        day.currentTimeOfDay = time;
        Host.Frame();
        Assert.Equal(0.5f, day.sun.intensity, 3);
        Assert.Equal(10, day.moon.range);
        Assert.True(moons.activeSelf);
    }

    [Fact]
    public void MoonRangeIsClampedAtBothEnds()
    {
        // Fifty below the 3200 cap, so one night frame reaches it.
        day.moon.range = 3150;
        day.currentTimeOfDay = 0.9f;
        Host.Frame();
        Assert.Equal(3200, day.moon.range);
        // Forty day frames take the range from 3200 down to its floor of 1.
        day.currentTimeOfDay = 0.5f;
        Host.Frames(40);
        Assert.Equal(1, day.moon.range);
    }

    [Theory]
    [InlineData("BlueStoneOfJimbo", 0.64f, true)]
    [InlineData("BlueStoneOfJimbo", 0.61f, false)]
    [InlineData("BlueStoneOfJimbo", 0.67f, false)]
    [InlineData("GreyStone", 0.64f, false)]
    public void ClockStartsTheFruitRainOnlyForTheStoneInItsHour(string stone, float time, bool rains)
    {
        GameObject rain = Island.Child(new GameObject("FruitRainHolder"), "FruitRain", Vector3.zero);
        rain.SetActive(false);
        GameObject clock = new GameObject("Clock");
        clock.AddComponent<BoxCollider>().isTrigger = true;
        clock.AddComponent<ClockTriggerHandler>();
        // The stone's box and the clock's trigger both sit at the origin, so they overlap from the
        // first step.
        new GameObject(stone).AddComponent<BoxCollider>();
        // An infinite day leaves currentTimeOfDay where it is set, so every frame stays in the
        // hour under test.
        day.secondsInFullDay = float.PositiveInfinity;
        day.currentTimeOfDay = time;
        Host.Frames(2);
        Assert.Equal(rains, rain.activeSelf);
    }
}
