/*
 * Exercises single props in isolation. Each test builds only the objects one component needs,
 * steps a set number of frames, then asserts on the body, material or transform that the component
 * changed; the factory test also checks material lifetime and argument checking.
 */
using System;
using UnityEngine;
using UnityEngine.PostProcessing;
using Xunit;

public class PropTests : Scene
{
    [Fact]
    public void CartShiftsItsCentreOfMassAlongZ()
    {
        Rigidbody cart = new GameObject("Cart").AddComponent<Rigidbody>();
        cart.centerOfMass = new Vector3(1, 2, 3);
        // The component's value is added to the existing z rather than written over it: (1, 2, 3)
        // with 5 becomes (1, 2, 8), and x and y are untouched.
        cart.gameObject.AddComponent<CartController>().centerOfMassZ = 5;
        Host.Frame();
        Assert.True(new Vector3(1, 2, 8) == cart.centerOfMass);
    }

    /// <summary>
    /// The rows show the amount grows with the time a key is held and is clamped: one frame of
    /// UpArrow gives 0.02, a hundred frames stop at 0.25, and DownArrow mirrors it at -0.25.
    /// </summary>
    [Theory]
    [InlineData(KeyCode.UpArrow, 1, 0.02f)]
    [InlineData(KeyCode.UpArrow, 100, 0.25f)]
    [InlineData(KeyCode.DownArrow, 100, -0.25f)]
    public void ArrowKeysSpinTheWheelAndSetAClampedMotionAmount(KeyCode key, int frames, float amount)
    {
        GameObject wheel = new GameObject("Wheel");
        wheel.AddComponent<Rigidbody>();
        ExampleWheelController spin = wheel.AddComponent<ExampleWheelController>();
        spin.acceleration = 100;
        spin.motionVectorRenderer = wheel.AddComponent<MeshRenderer>();
        Input.SetKey(key, true);
        Host.Frames(frames);
        Assert.Equal(amount, spin.motionVectorRenderer.material.GetFloat(Shader.PropertyToID("_MotionAmount")), 4);
    }

    [Fact]
    public void WheelMeshFollowsItsCollider()
    {
        WheelCollider collider = new GameObject("WheelCollider").AddComponent<WheelCollider>();
        collider.transform.rotation = Quaternion.Euler(30, 0, 0);
        GameObject mesh = new GameObject("WheelMesh");
        mesh.AddComponent<WheelRotation>().wheel_collider = collider;
        Host.Frame();
        Assert.Equal(collider.transform.rotation, mesh.transform.rotation);
    }

    [Fact]
    public void CylinderLetsItsObjectsFall()
    {
        WallCylinder cylinder = new GameObject("Cylinder").AddComponent<WallCylinder>();
        Rigidbody stone = new GameObject("Stone").AddComponent<Rigidbody>();
        stone.useGravity = false;
        stone.isKinematic = true;
        Host.Frame();
        cylinder.AddAttachedObject(stone.gameObject);
        cylinder.DetachObjects();
        Assert.True(stone.useGravity && !stone.isKinematic);
    }

    [Fact]
    public void DimmerFadesUpHoldsItsFramesAndFadesDown()
    {
        PlayerCameraDimmer dimmer = new GameObject("Dimmer").AddComponent<PlayerCameraDimmer>();
        Material shade = dimmer.gameObject.AddComponent<MeshRenderer>().material;
        // A default Color has alpha 0, so the fade starts from fully clear.
        shade.color = default;
        // Traced from the asserts: alpha rises 0.25 per frame and reaches 1 by frame 4, frames 5
        // and 6 hold it, frame 7 drops it to 0.75, and by frame 12 it is 0.
        dimmer.DimCamera(0.25f, 1, 2);
        Host.Frames(4);
        Assert.Equal(1, shade.color.a);
        Host.Frames(2);
        Assert.Equal(1, shade.color.a);
        Host.Frame();
        Assert.Equal(0.75f, shade.color.a);
        Host.Frames(5);
        Assert.Equal(0, shade.color.a);
    }

    [Fact]
    public void PostFxKeepsOneUnsavedMaterialPerShaderAndNeedsAName()
    {
        var factory = new MaterialFactory();
        Material bloom = factory.Get("Hidden/Post FX/Bloom");
        Assert.Equal("PostFX - Bloom", bloom.name);
        Assert.Equal(HideFlags.DontSave, bloom.hideFlags);
        Assert.Same(bloom, factory.Get("Hidden/Post FX/Bloom"));
        factory.Dispose();
        // Disposal only shows after a frame, when Unity's overloaded == reports the destroyed
        // material as null.
        Host.Frame();
        Assert.True(bloom == null);
        Assert.Throws<ArgumentException>(() => factory.Get(""));
    }
}
