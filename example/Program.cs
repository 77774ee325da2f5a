using System;
using System.Globalization;
using UnityEngine;

// Runs the island's opening frame by frame, as the engine would, until the player is handed back.
GameObject player = Island.Build();
GameObject opening = GameObject.Find("StartGameHandler");
int frames = 0;
while (opening.activeSelf && frames < 10000)
{
    Host.Frame();
    frames++;
}

CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Vector3 position = player.transform.position;
bool free = !player.GetComponent<FPNonVRController>().FreezeAllMovement && !player.GetComponent<VRController>().FreezeAllMovement;
Console.WriteLine($"Opening done after {frames} frames ({Time.time:0.00} s).");
Console.WriteLine($"Player at ({position.x}, {position.y}, {position.z}), facing {player.transform.eulerAngles.y:0.00} degrees.");
Console.WriteLine($"Free to move: {free}.");
Console.WriteLine($"Time of day: {GameObject.Find("EventSystem").GetComponent<DayNightCycle>().currentTimeOfDay:0.000}.");
