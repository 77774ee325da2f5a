/*
 * Exercises carrying, gluing and respawning of interactable objects by moving them to the aim
 * point, pressing buttons and running frames. Helpers build triggers, carry an object with one
 * click, toggle glue, build a glued pair and set up a well. Tests then read gravity, cluster
 * membership, joints, positions and clone counts. EnvironmentVariables.ObjectClusters is static,
 * so the constructor replaces it with a new set and assertions such as Single and Empty see only
 * clusters made in the current test.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ObjectTests : Scene
{
    /// <summary>
    /// Aim is 4 units ahead at height 0.8, where objects are picked up. Beside is a 0.9 offset
    /// along x; objects placed there are expected to touch the carried one.
    /// </summary>
    static readonly Vector3 Aim = new Vector3(0, 0.8f, 4);
    static readonly Vector3 Beside = new Vector3(0.9f, 0, 0);

    public ObjectTests()
    {
        SkipOpening();
        EnvironmentVariables.ObjectClusters = new HashSet<ObjectCluster>();
    }

    PickUpObject Pick => Player.GetComponent<PickUpObject>();

    static GameObject Trigger(string name, string tag, Vector3 position, Vector3 size)
    {
        GameObject trigger = new GameObject(name) { tag = tag };
        trigger.transform.position = position;
        BoxCollider box = trigger.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = size;
        return trigger;
    }

    static void Carry(GameObject box)
    {
        // Moving the box to Aim and running a frame before the click lets it be the object in
        // sight when the press lands.
        box.transform.position = Aim;
        Host.Frame();
        Click();
    }

    static void ToggleGlue()
    {
        Input.PressButton("GlueButton");
        Host.Frame();
    }

    // A carried, glued to B beside it.
    static (GameObject, GameObject) GluedPair()
    {
        GameObject a = Interactable("A", Aim);
        // B starts at (5, 0, 10), the pose the cluster respawn test expects it back at. Glue is
        // turned on before the carry, and B is moved against A only afterwards.
        GameObject b = Interactable("B", new Vector3(5, 0, 10));
        ToggleGlue();
        Carry(a);
        b.transform.position = Aim + Beside;
        Host.Frame();
        return (a, b);
    }

    static bool Gravity(GameObject box) => box.GetComponent<Rigidbody>().useGravity;

    static ObjectCluster ClusterOf(GameObject box) => box.GetComponent<InteractableObject>().Cluster;

    static GameObject Well(GameObject guideText)
    {
        GameObject guide = new GameObject("Guide");
        guideText.transform.parent = guide.transform;
        // The well trigger sits at (20, 0, 20); thrown objects are expected back as clones one
        // unit above it, at (20, 1, 20).
        GameObject well = Trigger("Well", "Untagged", new Vector3(20, 0, 20), new Vector3(1, 0.5f, 1));
        WellDuplicate duplicate = well.AddComponent<WellDuplicate>();
        duplicate.TalkingGuide = guide;
        duplicate.DuplicateCount = 3;
        return well;
    }

    [Fact]
    public void ClickCarriesTheObjectWeightlessScrollPushesKeysTurnAndClickDrops()
    {
        GameObject box = Interactable("Crate", Aim);
        Carry(box);
        Assert.Same(box, Pick.CarriedObject);
        Assert.False(Gravity(box));

        // Ten frames with J held give a 12 degree turn, 1.2 degrees a frame. Meanwhile the scroll
        // pushes the crate past z = 5 from its start at 4.
        Input.SetAxis("Mouse ScrollWheel", 1);
        Input.SetKey(KeyCode.J, true);
        Host.Frames(10);
        Assert.True(box.transform.position.z > 5);
        Assert.Equal(12, box.transform.eulerAngles.y, 1);

        Input.SetAxis("Mouse ScrollWheel", 0);
        Input.SetKey(KeyCode.J, false);
        Click();
        Assert.Null(Pick.CarriedObject);
        Assert.True(Gravity(box));
        Assert.Contains("PostEvent Play_drop NVRPlayer", AkSoundEngine.Record);
    }

    [Fact]
    public void GlueJoinsTouchedObjectIntoOneClusterCarriedAsOneUntilGlueGoesOff()
    {
        var (a, b) = GluedPair();

        ObjectCluster cluster = ClusterOf(a);
        Assert.NotNull(cluster);
        Assert.Same(cluster, ClusterOf(b));
        Assert.Same(cluster, EnvironmentVariables.ObjectClusters.Single());
        Assert.Same(a.GetComponent<Rigidbody>(), b.GetComponent<FixedJoint>().connectedBody);
        Assert.False(Gravity(b));

        Click();
        Assert.True(Gravity(a) && Gravity(b));

        ToggleGlue();
        Assert.Null(ClusterOf(a));
        Assert.Null(ClusterOf(b));
        Assert.Null(b.GetComponent<FixedJoint>());
        Assert.Empty(EnvironmentVariables.ObjectClusters);
    }

    [Fact]
    public void GlueFadesTheVignetteInPulsesItFadesItOutAndTintsCarriedParticlesOrange()
    {
        GameObject canvas = new GameObject("VignetteCanvas");
        canvas.SetActive(false);
        RawImage image = canvas.AddComponent<RawImage>();
        CameraVignette vignette = new GameObject("Vignette").AddComponent<CameraVignette>();
        vignette.CameraVignetteCanvas = canvas;
        vignette.VignetteImage = image;
        GameObject box = Interactable("Crate", Aim);
        Carry(box);
        ParticleSystem particles = box.GetComponentInChildren<ParticleSystem>();
        Assert.Equal(Color.white, particles.main.startColor.color);

        // Turning glue on shows the vignette canvas at once and tints the carried particles to (1,
        // 128/255, 0), an orange.
        ToggleGlue();
        Assert.True(canvas.activeSelf);
        Assert.Equal(new Color(1, 128 / 255f, 0, 1), particles.main.startColor.color);
        Host.Frames(10);
        Assert.InRange(image.color.a, 0.05f, 0.45f);

        // After 40 frames the fade-in is over, so the 200 sampled frames see only the pulse, whose
        // alpha swings between about 0.5 and 1.
        Host.Frames(30);
        float min = 1, max = 0;
        for (int i = 0; i < 200; i++)
        {
            Host.Frame();
            min = System.Math.Min(min, image.color.a);
            max = System.Math.Max(max, image.color.a);
        }
        Assert.InRange(min, 0.48f, 0.52f);
        Assert.InRange(max, 0.98f, 1.02f);

        ToggleGlue();
        Assert.Equal(Color.white, particles.main.startColor.color);
        Host.Frames(80);
        Assert.False(canvas.activeSelf);
    }

    [Fact]
    public void ObjectInWaterIsBackAtItsStartPoseASecondLater()
    {
        Trigger("Lake", "water", new Vector3(0, -20, 0), new Vector3(10, 1, 10));
        GameObject box = Interactable("Crate", new Vector3(5, 0.5f, 5));
        // The crate spends a frame at (5, 0.5, 5) before going into the lake. It is expected back
        // at that pose with identity rotation after 55 frames, but not after 45.
        Host.Frame();
        box.transform.position = new Vector3(0, -20, 0);
        box.transform.rotation = Quaternion.Euler(30, 0, 0);

        Host.Frames(45);
        Assert.Equal(-20, box.transform.position.y);
        Host.Frames(10);
        Assert.Equal(new Vector3(5, 0.5f, 5), box.transform.position);
        Assert.Equal(Quaternion.identity, box.transform.rotation);
    }

    [Fact]
    public void WellReturnsTheThrownObjectDuplicateCountTimesThenClears()
    {
        GameObject text = new GameObject("Text");
        GameObject well = Well(text);
        GameObject peach = Interactable("Peach", Aim);
        Carry(peach);
        Click();
        peach.transform.position = well.transform.position;
        Host.Frame();

        // Every interactable other than the source counts as a clone. DuplicateCount of them are
        // expected at (20, 1, 20), and the guide's text is hidden.
        GameObject[] clones = GameObject.FindGameObjectsWithTag("Interactable").Where(o => o != peach).ToArray();
        Assert.Equal(3, clones.Length);
        Assert.All(clones, c => Assert.Equal(new Vector3(20, 1, 20), c.transform.position));
        Assert.False(text.activeSelf);

        // 55 frames later the source is inactive. FindGameObjectsWithTag skips inactive objects,
        // so it finds only the three clones.
        Host.Frames(55);
        Assert.False(peach.activeSelf);
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("Interactable").Length);
    }

    [Fact]
    public void CarryDistanceIsClampedToHalfAndOneAndAHalfTimesCarryDistance()
    {
        GameObject box = Interactable("Crate", Aim);
        Carry(box);

        Input.SetAxis("Mouse ScrollWheel", 1);
        Host.Frames(150);
        // Holding the scroll long enough reaches both limits: 7.5 and 2.5 are 1.5 and 0.5 times a
        // carry distance of 5.
        Assert.Equal(7.5f, box.transform.position.z, 2);

        Input.SetAxis("Mouse ScrollWheel", -1);
        Host.Frames(150);
        Assert.Equal(2.5f, box.transform.position.z, 2);
    }

    [Fact]
    public void UpKeyTipsATurnedObjectAboutTheLevelAxisAcrossTheView()
    {
        GameObject box = Interactable("Crate", Aim);
        box.transform.rotation = Quaternion.Euler(0, 90, 0);
        Carry(box);
        Input.SetKey(KeyCode.I, true);
        Host.Frames(10);

        Vector3 up = box.transform.up;
        Assert.Equal(0, up.x, 3);
        Assert.Equal(0.208f, up.z, 3);
    }

    [Fact]
    public void CarriedObjectIsDroppedOnlyWhenBlockedAndMoreThanThreeFromItsTarget()
    {
        GameObject box = Interactable("Crate", Aim);
        Carry(box);

        // Turning with nothing in the way keeps the carry, so the later drop is tied to the wall
        // rather than to the turn alone.
        Player.transform.rotation = Quaternion.Euler(0, 90, 0);
        Host.Frame();
        Assert.Same(box, Pick.CarriedObject);

        Player.transform.rotation = Quaternion.identity;
        Host.Frames(40);
        GameObject wall = new GameObject("Wall");
        wall.transform.position = Aim + Beside;
        wall.AddComponent<BoxCollider>().size = new Vector3(1, 2, 4);
        Host.Frames(2);
        Assert.Same(box, Pick.CarriedObject);

        Player.transform.rotation = Quaternion.Euler(0, 90, 0);
        Host.Frame();
        Assert.Null(Pick.CarriedObject);
        Assert.True(Gravity(box));
    }

    [Fact]
    public void GluingIntoAnotherClusterMergesItIntoTheCarriedOnesCluster()
    {
        GameObject a = Interactable("A", new Vector3(-10, 0, 10));
        GameObject b = Interactable("B", new Vector3(-12, 0, 10));
        GameObject c = Interactable("C", new Vector3(-14, 0, 10));
        GameObject d = Interactable("D", new Vector3(-16, 0, 10));
        ToggleGlue();
        Carry(c);
        d.transform.position = Aim + Beside;
        Host.Frame();
        Click();
        ObjectCluster absorbed = ClusterOf(c);
        // C and D form the cluster to be absorbed. Both are moved away so that only C later
        // touches A's cluster.
        c.transform.position = new Vector3(10, 0, 10);
        d.transform.position = new Vector3(20, 0, 20);

        Carry(a);
        b.transform.position = Aim + Beside;
        Host.Frame();
        // C is placed on A's other side, 0.9 to the left. Its whole two-member cluster is expected
        // to join, leaving four members in a single surviving cluster.
        c.transform.position = Aim - Beside;
        Host.Frame();

        ObjectCluster survivor = ClusterOf(a);
        Assert.NotSame(absorbed, survivor);
        Assert.All(new[] { b, c, d }, o => Assert.Same(survivor, ClusterOf(o)));
        Assert.Equal(4, survivor.GetGameObjects().Count);
        Assert.Same(survivor, EnvironmentVariables.ObjectClusters.Single());
    }

    [Fact]
    public void ClusterRespawnsOnlyOnceAllItsMembersAreUnderWater()
    {
        Trigger("Lake", "water", new Vector3(0, -20, 0), new Vector3(10, 1, 10));
        var (a, b) = GluedPair();
        Click();

        // One member under water for 60 frames is not enough. Only once B is also submerged do
        // both return to their creation poses, and the cluster is cleared.
        a.transform.position = new Vector3(0, -20, 0);
        Host.Frames(60);
        Assert.Equal(-20, a.transform.position.y);

        b.transform.position = new Vector3(2, -20, 0);
        Host.Frames(60);
        Assert.Equal(Aim, a.transform.position);
        Assert.Equal(new Vector3(5, 0, 10), b.transform.position);
        Assert.Null(ClusterOf(a));
    }

    [Fact]
    public void BlockageRockRespawnsAtRockRespawnAndObjectLeavingTheBoundaryAtItsStart()
    {
        Trigger("Lake", "water", new Vector3(0, -20, 0), new Vector3(10, 1, 10));
        Trigger("WorldBoundary", "WorldBoundary", Vector3.zero, new Vector3(100, 100, 100));
        new GameObject("RockRespawn").transform.position = new Vector3(7, 7, 7);
        GameObject rock = Interactable("Boulder", new Vector3(-5, 0, 5));
        // The rock has a parent named Blockage and is expected at RockRespawn's (7, 7, 7). The
        // ball is moved to x = 200, outside the 100-unit boundary box centred on the origin, and
        // is expected back at its start.
        rock.transform.parent = new GameObject("Blockage").transform;
        GameObject ball = Interactable("Ball", new Vector3(5, 0, 5));
        Host.Frame();
        rock.transform.position = new Vector3(0, -20, 0);
        ball.transform.position = new Vector3(200, 0, 0);

        Host.Frames(55);
        Assert.Equal(new Vector3(7, 7, 7), rock.transform.position);
        Assert.Equal(new Vector3(5, 0, 5), ball.transform.position);
    }

    [Fact]
    public void WellRemovesTheOldestClonesPastDuplicateCountAndTheEarlierSource()
    {
        GameObject well = Well(new GameObject("Text"));
        GameObject peach = Interactable("Peach", Aim);
        Carry(peach);
        Click();
        peach.transform.position = well.transform.position;
        Host.Frame();

        // Throwing a clone in makes a second batch. The earlier source is destroyed, which Unity's
        // overloaded == reports as null, and the count stays at three with the thrown clone among
        // them.
        GameObject clone = GameObject.FindGameObjectsWithTag("Interactable").First(o => o != peach);
        Carry(clone);
        Click();
        clone.transform.position = well.transform.position;
        Host.Frame();

        Assert.True(peach == null);
        GameObject[] left = GameObject.FindGameObjectsWithTag("Interactable");
        Assert.Equal(3, left.Length);
        Assert.Contains(clone, left);
    }
}
