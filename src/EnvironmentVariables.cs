/*
 * Holds one static set of object clusters shared across the program.
 */
using UnityEngine;
using System.Collections.Generic;

public static class EnvironmentVariables
{
    [HideInInspector]
    public static HashSet<ObjectCluster> ObjectClusters = new HashSet<ObjectCluster>();
}
