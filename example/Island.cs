using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The island's opening as the scene holds it: the player rig, the event system with the game's
/// progress and the day, the gate lights, the waypoints and the opening handler. Engine scenes are
/// not written, so this builds the scene's objects itself.
/// </summary>
public static class Island
{
    public static GameObject Build()
    {
        GameObject player = new GameObject("NVRPlayer") { tag = "Player" };
        BoxCollider body = player.AddComponent<BoxCollider>();
        body.size = new Vector3(1, 2, 1);
        // Grounding comes only from OnTriggerStay against a solid box, so the player's box is a trigger.
        body.isTrigger = true;
        player.AddComponent<Rigidbody>();
        GameObject head = Child(player, "Head", new Vector3(0, 0.8f, 0));
        head.tag = "MainCamera";
        head.AddComponent<Camera>();
        head.AddComponent<HeadRaycaster>();

        FPNonVRController desktop = player.AddComponent<FPNonVRController>();
        desktop.active = true;
        desktop.eyes = head;
        // Missing art: a blank placeholder reticle.
        desktop.reticleTexture = new Texture();
        player.AddComponent<VRController>();
        player.AddComponent<PlayerRaycast>().PlayerHead = head;
        player.AddComponent<PickUpObject>().PlayerHead = head;
        player.AddComponent<HighlightTargetedObject>();
        player.AddComponent<GlueObject>();
        player.AddComponent<RotateObject>();
        player.AddComponent<TranslateObject>();
        LookAtGate gateView = player.AddComponent<LookAtGate>();
        gateView.Gate = new GameObject("Gate");
        gateView.Gate.transform.position = new Vector3(60, 2, -122.684f);
        gateView.GatePlatform = new GameObject("GatePlatform");
        gateView.GatePlatform.SetActive(false);

        GameObject events = new GameObject("EventSystem");
        events.AddComponent<EventSystem>();
        events.AddComponent<TutorialEvents>();
        events.AddComponent<WorldEvents>();
        DayNightCycle day = events.AddComponent<DayNightCycle>();
        day.sun = new GameObject("Sun").AddComponent<Light>();
        day.moon = new GameObject("Moon").AddComponent<Light>();
        new GameObject("Moons");
        new GameObject("FireflySpawns");

        new GameObject("MagicParticles").AddComponent<ParticleSystem>();

        GameObject lights = new GameObject("StartGameLights");
        GameObject waypoints = new GameObject("StartGameWaypoints");
        for (int i = 0; i < 4; i++)
        {
            Child(lights, "GateLight" + i, new Vector3(40, 5, -120 + 2 * i)).AddComponent<Light>();
            Child(waypoints, "Waypoint" + i, new Vector3(-80 + 10 * i, 0, 0)).AddComponent<WaypointHandler>();
        }
        new GameObject("StartGameHandler").AddComponent<StartGameHandler>().Deertra = new GameObject("Deertra");
        return player;
    }

    public static GameObject Child(GameObject parent, string name, Vector3 localPosition)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.transform.localPosition = localPosition;
        return child;
    }
}
