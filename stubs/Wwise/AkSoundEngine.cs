// A plain stand-in for the Wwise sound engine (not Wwise's code): it plays nothing and records, in
// the order asked, each event posted with its object, each RTPC value set, and each StopAll.
using System.Collections.Generic;
using UnityEngine;

public static class AkSoundEngine
{
    // Lines such as "PostEvent Play_drop NVRPlayer", "SetRTPCValue Volume_Control 0", "StopAll".
    public static readonly List<string> Record = new List<string>();

    public static void PostEvent(string eventName, GameObject gameObject)
    {
        Record.Add("PostEvent " + eventName + " " + gameObject.name);
    }

    public static void SetRTPCValue(string rtpcName, float value)
    {
        Record.Add("SetRTPCValue " + rtpcName + " " + value);
    }

    public static void StopAll()
    {
        Record.Add("StopAll");
    }
}
