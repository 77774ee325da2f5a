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
}
