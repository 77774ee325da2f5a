using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Set of glued GameObjects, shared by reference through each member's InteractableObject.Cluster.
/// InteractableObject.MergeClusters creates and merges clusters, and the carrier uses DropAll,
/// SetGravityAll and isColliding to treat the group as one body. For respawning, members report
/// going under water; once all have, the cluster detaches and respawns each one. Members are
/// expected to have an InteractableObject.
/// </summary>
public class ObjectCluster {

  private HashSet<GameObject> GameObjects;
  /// <summary>
  /// Number of ReSpawn reports received; reset to zero once it matches the member count.
  /// </summary>
  private int ObjectCountUnderWater;

  public ObjectCluster() {
    GameObjects = new HashSet<GameObject>();
  }

  public void Add(GameObject go) {
    GameObjects.Add(go);
  }

  public bool Contains(GameObject go) {
    return GameObjects.Contains(go);
  }

  public void Reset() {
    GameObjects = new HashSet<GameObject>();
  }

  /// <summary>
  /// Members are pointed at this cluster before the union; the other cluster is then taken out of
  /// the global list and emptied.
  /// </summary>
  public void Merge(ObjectCluster otherCluster) {
    foreach (GameObject o in otherCluster.GetGameObjects()) {
      o.GetComponent<InteractableObject>().Cluster = this;
    }

    GameObjects.UnionWith(otherCluster.GetGameObjects());
    EnvironmentVariables.ObjectClusters.Remove(otherCluster);
    // Reset gives the other cluster a new empty set, so this cluster's members are unaffected.
    otherCluster.Reset();
  }

  public HashSet<GameObject> GetGameObjects() {
    return GameObjects;
  }

  /// <summary>
  /// Each member's Detach removes its joints and clears its cluster reference; the set is then
  /// replaced by a new one, not cleared.
  /// </summary>
  public void DetachAll() {
    Debug.Log("Detaching " + this.GameObjects.Count + " gameobjects ");
    foreach (GameObject o in GameObjects) {
      o.GetComponent<InteractableObject>().Detach();
    }
    GameObjects = new HashSet<GameObject>();
  }

  public void DropAll() {
    foreach (GameObject o in GameObjects)
      o.GetComponent<InteractableObject>().Drop();
  }

  public bool isColliding() {
    foreach (GameObject o in GameObjects) {
      InteractableObject io = o.GetComponent<InteractableObject>();
      // Members without an InteractableObject are skipped here.
      if (io && io.isColliding()) {
        return true;
      }
    }

    return false;
  }

  public void SetGravityAll(bool gravity) {
    foreach (GameObject o in GameObjects)
      o.GetComponent<InteractableObject>().SetGravity(gravity);
  }


  public void ObjectUnderWater()
  {
        // Example: with three members, the third report triggers the group respawn and resets the
        // count.
        ObjectCountUnderWater++;

        if (ObjectCountUnderWater == GameObjects.Count)
        {

            RespawnEachMember();
            ObjectCountUnderWater = 0;
        }
  }



    private void RespawnEachMember()
    {

        // Keeps the old set: DetachAll assigns a new set rather than clearing this one, so temp
        // still lists the members.
        HashSet<GameObject> temp = GameObjects;
        DetachAll();

        foreach (GameObject o in temp)
        {
            // SingleRespawn also clears each member's Respawning flag.
            o.GetComponent<InteractableObject>().SingleRespawn();
        }

    }


    private void RespawnCluster ()
    {

        GameObject tempParent = new GameObject();

        List<Transform> originalParents = new List<Transform>();

        foreach (GameObject go in GameObjects)
        {
            tempParent.transform.position = go.transform.position;
         }

        foreach (GameObject go in GameObjects)
        {
            originalParents.Add(go.transform.parent);
            go.transform.parent = tempParent.transform;
        }

        FPNonVRController playerControllerNonVR = GameObject.FindWithTag("Player").GetComponent<FPNonVRController>();

        GameObject respawnPoint = playerControllerNonVR.GetClosestObjectSpawnPoint();
        if(respawnPoint != null)
        {
            tempParent.transform.position = respawnPoint.transform.position;
        }



        foreach (GameObject go in GameObjects)
        {
            go.transform.parent = originalParents[0];
            originalParents.RemoveAt(0);

            go.GetComponent<InteractableObject>().Respawning = false;
        }

        GameObject.Destroy(tempParent);
    }
}
