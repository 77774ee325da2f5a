/*
 * Plays the opening camera sequence, or skips it. When PlayStartAnimation is set, Start freezes
 * both the VR and non-VR controllers and hides Deertra. Otherwise, Start unfreezes them, sets
 * BoundaryTrigger.Started and deactivates this object. FixedUpdate then runs three stages in
 * order: hold the player at the gate view while DimGate fades four lights, then hold the player
 * facing the waypoints while RaiseWaypoints lifts them, then wait for DockPause steps. The last
 * step restores movement, places the player at the dock, shows Deertra and arms the boundary
 * before deactivating this object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartGameHandler : MonoBehaviour
{
    public GameObject Deertra;
    private GameObject StartGameWaypoints;
    private GameObject StartGateLights;
    private GameObject Player;

    /// <summary>
    /// Total height raised so far, in the same units as WaypointRaiseHeight.
    /// </summary>
    private float WaypointRaiseCounter = 0;

    public bool PlayStartAnimation = true;

    /// <summary>
    /// Subtracted from a single light's intensity on each physics step; for example, a light at
    /// intensity 1 needs about ten steps to reach zero.
    /// </summary>
    public float GateLightDimSpeed = .1f;
    public float WaypointRaiseHeight = 150;
    /// <summary>
    /// With the default values, raising to 150 at .1 per step takes about 1500 physics steps.
    /// </summary>
    public float WaypointRaiseSpeed = .1f;

    private Vector3 DockStartLocation = new Vector3(-102.26f, 0.31f, -105.3f);
    /// <summary>
    /// Euler yaws above 360 wrap around, so 446.71 is the same heading as 86.71 degrees.
    /// </summary>
    private Quaternion DockStartRotation = Quaternion.Euler(new Vector3(0,446.710f,0));
    private Vector3 GateViewLocation = new Vector3(41.958f, 2.229f, -122.684f);
    private Vector3 WaypointViewLocation = new Vector3(-92.110f, 13.700f, -11.680f);
    /// <summary>
    /// The same wrap applies here, so 492.4 is the same heading as 132.4 degrees.
    /// </summary>
    private Quaternion WaypointViewRotation = Quaternion.Euler(new Vector3(0, 492.400f, 0));

    private bool GateDimmed;
    private bool WaypointsRaised;

    private int DockCounter;
    /// <summary>
    /// Counted in FixedUpdate steps after the waypoints have finished rising.
    /// </summary>
    private int DockPause = 1000;


    // Start is called before the first frame update
    void Start()
    {
        StartGateLights = GameObject.Find("StartGameLights");
        StartGameWaypoints = GameObject.Find("StartGameWaypoints");
        Player = GameObject.Find("NVRPlayer");

        // Both controller components are fetched from NVRPlayer, so both must be present.
        if (PlayStartAnimation)
        {
            Player.GetComponent<VRController>().walking = false;
            Player.GetComponent<VRController>().horizontalMovement = false;
            Player.GetComponent<VRController>().FreezeHeadRotation = true;
            Player.GetComponent<VRController>().FreezeAllMovement = true;

            Player.GetComponent<FPNonVRController>().walking = false;
            Player.GetComponent<FPNonVRController>().FreezeAllMovement = true;
            Player.GetComponent<FPNonVRController>().FreezeHeadRotation = true;
            Deertra.SetActive(false);

        }
        else


        {
            Player.GetComponent<VRController>().walking = true;
            Player.GetComponent<VRController>().horizontalMovement = true;
            Player.GetComponent<VRController>().FreezeHeadRotation = false;
            Player.GetComponent<VRController>().FreezeAllMovement = false;

            Player.GetComponent<FPNonVRController>().walking = true;
            Player.GetComponent<FPNonVRController>().FreezeAllMovement = false;
            Player.GetComponent<FPNonVRController>().FreezeHeadRotation = false;

            // The skipped path still has to arm BoundaryTrigger, or the boundary would never end
            // the tutorial.
            BoundaryTrigger.Started = true;
            // Deactivating here means FixedUpdate never runs, so the sequence is skipped entirely.
            gameObject.SetActive(false);
        }

    }

    void FixedUpdate()
    {
        if (!GateDimmed) {
            // Applied again on every step to pin the player at the gate view while the lights dim.
            Player.transform.position = GateViewLocation;
            DimGate();
        }
        else if(!WaypointsRaised)
        {
            Player.transform.rotation = WaypointViewRotation;
            // Rotation is set first, so transform.forward is the waypoint view direction; the
            // player then stands 10 units behind WaypointViewLocation along that direction.
            Player.transform.position = WaypointViewLocation - 10 * Player.transform.forward;
            RaiseWaypoints();
        }
        else if(DockCounter < DockPause)
        {
            DockCounter++;
        }
        else
        {
            // Reached only after both flags are set and DockCounter has reached DockPause.
            Player.GetComponent<VRController>().walking = true;
            Player.GetComponent<VRController>().horizontalMovement = true;
            Player.GetComponent<VRController>().FreezeHeadRotation = false;
            Player.GetComponent<VRController>().FreezeAllMovement = false;

            Player.GetComponent<FPNonVRController>().walking = true;
            Player.GetComponent<FPNonVRController>().FreezeAllMovement = false;
            Player.GetComponent<FPNonVRController>().FreezeHeadRotation = false;
            Player.GetComponent<FPNonVRController>().ZoneReset();

            Deertra.SetActive(true);
            Player.transform.position = DockStartLocation;
            Player.transform.rotation = DockStartRotation;
            // Sets the same flag and deactivates as the skipped path does, so both paths end in
            // the same state.
            BoundaryTrigger.Started = true;
            gameObject.SetActive(false);
        }
    }

    void DimGate()
    {
        // Only the first light still above zero is dimmed on each step, so the lights go out in
        // child order from 0 to 3. StartGameLights needs at least four children that have Light
        // components.
        if (StartGateLights.transform.GetChild(0).GetComponent<Light>().intensity > 0)
        {
            StartGateLights.transform.GetChild(0).GetComponent<Light>().intensity -= (GateLightDimSpeed);
        }
        else if (StartGateLights.transform.GetChild(1).GetComponent<Light>().intensity > 0)
        {
            StartGateLights.transform.GetChild(1).GetComponent<Light>().intensity -= (GateLightDimSpeed);
        }
        else if (StartGateLights.transform.GetChild(2).GetComponent<Light>().intensity > 0)
        {
            StartGateLights.transform.GetChild(2).GetComponent<Light>().intensity -= (GateLightDimSpeed);
        }
        else if (StartGateLights.transform.GetChild(3).GetComponent<Light>().intensity > 0)
        {
            StartGateLights.transform.GetChild(3).GetComponent<Light>().intensity -= (GateLightDimSpeed);
        }
        else
        {
            // Reached only when all four intensities are at or below zero.
            GateDimmed = true;
        }
    }

    void RaiseWaypoints()
    {
        // The counter is checked before it is increased, so the total lift can go past
        // WaypointRaiseHeight by up to one WaypointRaiseSpeed.
        if(WaypointRaiseCounter < WaypointRaiseHeight)
        {
            WaypointRaiseCounter += WaypointRaiseSpeed;
            // Raises only the y of each WaypointHandler originalPos among the first four children;
            // x, z and the transforms themselves are not changed here.
            StartGameWaypoints.transform.GetChild(0).GetComponent<WaypointHandler>().originalPos = new Vector3(StartGameWaypoints.transform.GetChild(0).GetComponent<WaypointHandler>().originalPos.x, StartGameWaypoints.transform.GetChild(0).GetComponent<WaypointHandler>().originalPos.y + WaypointRaiseSpeed, StartGameWaypoints.transform.GetChild(0).GetComponent<WaypointHandler>().originalPos.z);
            StartGameWaypoints.transform.GetChild(1).GetComponent<WaypointHandler>().originalPos = new Vector3(StartGameWaypoints.transform.GetChild(1).GetComponent<WaypointHandler>().originalPos.x, StartGameWaypoints.transform.GetChild(1).GetComponent<WaypointHandler>().originalPos.y + WaypointRaiseSpeed, StartGameWaypoints.transform.GetChild(1).GetComponent<WaypointHandler>().originalPos.z);
            StartGameWaypoints.transform.GetChild(2).GetComponent<WaypointHandler>().originalPos = new Vector3(StartGameWaypoints.transform.GetChild(2).GetComponent<WaypointHandler>().originalPos.x, StartGameWaypoints.transform.GetChild(2).GetComponent<WaypointHandler>().originalPos.y + WaypointRaiseSpeed, StartGameWaypoints.transform.GetChild(2).GetComponent<WaypointHandler>().originalPos.z);
            StartGameWaypoints.transform.GetChild(3).GetComponent<WaypointHandler>().originalPos = new Vector3(StartGameWaypoints.transform.GetChild(3).GetComponent<WaypointHandler>().originalPos.x, StartGameWaypoints.transform.GetChild(3).GetComponent<WaypointHandler>().originalPos.y + WaypointRaiseSpeed, StartGameWaypoints.transform.GetChild(3).GetComponent<WaypointHandler>().originalPos.z);
        }
        else
        {
            WaypointsRaised = true;
        }
    }
}
