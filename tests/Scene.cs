using System;
using UnityEngine;
using Xunit;

// The scene, the sound record and some of the game's own state are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene with the island's rig built by the example's builder.
/// </summary>
public abstract class Scene : IDisposable
{
    protected readonly GameObject Player;

    protected Scene()
    {
        Host.Reset();
        Player = Island.Build();
    }

    public void Dispose()
    {
        Host.Reset();
    }

    // Frees the player at once instead of running the opening.
    protected static void SkipOpening()
    {
        GameObject.Find("StartGameHandler").GetComponent<StartGameHandler>().PlayStartAnimation = false;
    }

    protected static GameObject Interactable(string name, Vector3 position)
    {
        GameObject obj = new GameObject(name) { tag = "Interactable" };
        obj.transform.position = position;
        obj.AddComponent<BoxCollider>();
        obj.AddComponent<Rigidbody>();
        obj.AddComponent<InteractableObject>();
        obj.AddComponent<MeshRenderer>();
        return obj;
    }

    // A Fire1 press for one frame, then a frame released.
    protected static void Click()
    {
        Input.SetAxis("Fire1", 1);
        Host.Frame();
        Input.SetAxis("Fire1", 0);
        Host.Frame();
    }
}
