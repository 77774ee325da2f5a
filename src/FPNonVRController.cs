/*
 * Drives a first-person player without VR. Update reads InputManager for walking, sprint and look,
 * moves the transform directly, turns the body for yaw and passes pitch to EyeRotation on the eyes
 * object. FixedUpdate adds jump and a downward pull to the Rigidbody velocity. Trigger callbacks
 * keep the zone index current and set isGrounded, and touching water or leaving a world boundary
 * starts ReSpawn, which puts the player back at the current zone's spawn point. Input is ignored
 * unless active is true and FreezeAllMovement is false.
 */
using System.Collections;

using System.Collections.Generic;

using UnityEngine;

 

public class FPNonVRController : MonoBehaviour

{

    public GameObject eyes;

 

    public bool FreezeHeadRotation;

 

    public bool FreezeAllMovement;

 

    public Texture reticleTexture;

    /// <summary>
    /// Computed once, when the class is first initialised, from the screen height at that moment.
    /// At 1080 pixels high the reticle is 12 by 12 pixels, and it does not follow later resolution
    /// changes.
    /// </summary>
    static int reticleSize = Screen.height / 90;

 

    public bool active;

 

    public float walkSpeed = 5f;

    public float runSpeed = 10f;

    static bool sprinting = false;

    public bool walking;

    public float mouseSensitivity = 2f;

    public float controllerSensitivity = 4f;

 

    private Vector3 StartPosition;

    private Quaternion StartRotation;

 

    private float forward;

    private float right;

    private float rotX;

    private float rotY;

 

    private Vector3 DockStartLocation = new Vector3(-102.26f, 0.31f, -105.3f);

    private Quaternion DockStartRotation = Quaternion.Euler(new Vector3(0, 446.71f, 0));

 

    private Vector3[] zonePositions;

    private Quaternion[] zoneRotations;

    private Quaternion OriginalHeadRotation;

 

    // Controller parameters

    public float jumpForce = 60f;

    float MAX_ROT_Y = 60f;

    float jumpGravity = 14f;

    /// <summary>
    /// Set true by OnTriggerStay while touching a solid collider and set false when a jump starts,
    /// so a held jump button jumps only once per landing.
    /// </summary>
    [HideInInspector] public bool isGrounded;

 

    private bool isPaused;

    private bool cursorFreed;

    private Vector3 SavedCameraLoc;

    private Quaternion SavedCameraRotation;

    public bool pause_toggle;

 

    public GameObject controls;

 

    /// <summary>
    /// Index into zonePositions and zoneRotations. 6 is the dock spawn, which is both the starting
    /// value and what ZoneReset restores.
    /// </summary>
    int zone = 6;

    void Start()

    {

        zonePositions = new Vector3[7];

        zoneRotations = new Quaternion[7];

 


        zonePositions[0] = new Vector3(-56.29f, 0f, -98.18f);

        zoneRotations[0] = Quaternion.Euler(new Vector3(0f, 226.738f, 0f));


        zonePositions[1] = new Vector3(-52.9f, 0.0f, -60.8f);

        zoneRotations[1] = Quaternion.Euler(new Vector3(0, 10.312f, 0));

 

        zonePositions[2] = new Vector3(29.6f, 0.0f, -76.8f);

        zoneRotations[2] = Quaternion.Euler(new Vector3(0, 10.788f, 0));

 

        zonePositions[3] = new Vector3(18.9f, 0f, -142.1f);

        zoneRotations[3] = Quaternion.Euler(new Vector3(0, 204.11f, 0));

 

        zonePositions[4] = new Vector3(22.1f, 0.0f, -111.7f);

        zoneRotations[4] = Quaternion.Euler(new Vector3(0, 95.254f, 0));

 

        zonePositions[5] = new Vector3(67.1f, 21.4f, -46.7f);

        zoneRotations[5] = Quaternion.Euler(new Vector3(0, 28.8f, 0));

 

        zonePositions[6] = DockStartLocation;

        zoneRotations[6] = DockStartRotation;

 

        OriginalHeadRotation = eyes.transform.rotation;

    }
    public void ZoneReset()

    {

        zone = 6;

    }

 

    // Update is called once per frame

    void Update()

    {

        if (active && !FreezeAllMovement)

        {

            if (InputManager.GetEscapeBtnPressed())

            {

                cursorFreed = true;

                Cursor.lockState = CursorLockMode.None;

            }

            // Escape leaves the cursor free until the next click.
            else if (!cursorFreed || InputManager.GetLeftMousePressed())

            {

                cursorFreed = false;

                Cursor.lockState = CursorLockMode.Locked;

            }

 

            if (InputManager.GetSprintBtnPressed())

            {

                sprinting = !sprinting;

            }

            // Sprint turns off whenever both movement axes read exactly zero, so a toggled sprint
            // ends as soon as the player stops.
            if (InputManager.GetPlayerForwardMovement() == 0 && InputManager.GetPlayerSidewaysMovement() == 0)

            {

                sprinting = false;

            }

            float walkSpeedThis = walkSpeed;

            if (sprinting)

            {

                walkSpeedThis = runSpeed;

            }

            // The axes run from -1 to 1, so a full forward input gives 5 units per second at
            // walkSpeed, or 10 while sprinting.
            forward = InputManager.GetPlayerForwardMovement() * walkSpeedThis;

            right = InputManager.GetPlayerSidewaysMovement() * walkSpeedThis;

            rotX = InputManager.GetPlayerHorizontalLook() * controllerSensitivity;

            rotY = InputManager.GetPlayerVerticalLook() * controllerSensitivity;

 

 

            Vector3 direction = new Vector3(right, 0, forward);

            // Rotating the local input by the body rotation makes forward follow the facing
            // direction. Position is changed directly rather than through the Rigidbody, and only
            // while walking is set.
            direction = transform.rotation * direction;

            if (walking)

            {

                transform.position += direction * Time.deltaTime;

            }

 

            transform.Rotate(0, rotX, 0);

 

            EyeRotation();
        }

    }

 

    void FixedUpdate()

    {
        if (active && !FreezeAllMovement)
        {

        Vector3 jump = Vector3.zero;

 

        // Time.deltaTime is a measurement in seconds and jumpGravity is a constant amount of gravity per second

        if (isGrounded) // while grounded we "add" the jumpGravity amount to simulate being grounded

        {

            jump = new Vector3(0.0f, -jumpGravity * Time.deltaTime, 0.0f);

 

            if (InputManager.GetJumpBtnPressed())

            {

                isGrounded = false;

                // A jump replaces the downward push with jumpForce. Inside FixedUpdate,
                // Time.deltaTime is the fixed step, so at 0.02 s this adds 60 × 0.02 = 1.2 units
                // per second of upward velocity.
                jump = new Vector3(0.0f, jumpForce, 0.0f);

            }

        }

        else // while not grounded we "subtract" the jumpGravity amount to simulate the gravity

        {

            // While airborne, jump starts at zero and is then scaled twice, so one step adds 14 ×
            // 0.02 × 0.02 = 0.0056 units per second of downward velocity at a 0.02 s step.
            jump -= new Vector3(0.0f, jumpGravity * Time.deltaTime, 0.0f);

        }

        GetComponent<Rigidbody>().velocity += jump * Time.deltaTime;
        }
}

 

    private void OnGUI()

    {

 

        if (!reticleTexture)

        {

            Debug.LogError("Assign a reticle texture in the inspector.");

            return;

        }

 

        // The rectangle's top-left corner sits at the exact screen centre, so the reticle is drawn
        // just below and to the right of it.
        Rect buttonRect = new Rect(Screen.width / 2, Screen.height / 2, reticleSize, reticleSize);

        GUI.DrawTexture(buttonRect, reticleTexture);

    }

 

    /// <summary>
    /// Maps a zone trigger's tag to a spawn index; any other tag leaves zone unchanged.
    /// </summary>
    void ZoneChange(Collider col)
    {
        if (col.tag=="ZoneVillage")
        {
            zone = 0;
        }
        else if (col.tag == "ZoneForest")
        {
            zone = 1;
        }
        else if (col.tag == "ZoneDownHill")
        {
            zone = 2;
        }
        else if (col.tag == "ZoneIsland")
        {
            zone = 3;
        }
        else if (col.tag == "ZoneVillage2")
        {
            zone = 4;
        }
        else if (col.tag == "ZoneHill")
        {
            zone = 5;
        }
        else if (col.tag == "ZoneDock")
        {
            zone = 6;
        }

    }

    void OnTriggerEnter(Collider col)
    {
        ZoneChange(col);
        if(col.tag=="water")
        {
            StartCoroutine(ReSpawn());
        }
    }

 

    private void OnTriggerStay(Collider other)

    {

        if (other.tag != "NVR" && other.tag != "WorldBoundary" && other.isTrigger == false)

        {

            isGrounded = true;

        }

    }

 

    void OnTriggerExit(Collider col)

    {

        // Leaving a zone trigger also sets that zone, so the index reflects the last zone boundary
        // crossed in either direction.
        ZoneChange(col);
        if (col.tag == "WorldBoundary")

        {

            StartCoroutine(ReSpawn());

        }

    }

   

         /// <summary>
         /// Must be started with StartCoroutine. zone is read after the 0.25 s wait, so a zone
         /// change during the wait selects the newer spawn point.
         /// </summary>
         public IEnumerator ReSpawn()

    {

        yield return new WaitForSeconds(0.25f);

        transform.position=zonePositions[zone];

        transform.rotation = zoneRotations[zone];

    }
    public IEnumerator SetPosition(Vector3 position)

    {

        yield return new WaitForSeconds(0.25f);

        transform.position = position;

    }

    private void EyeRotation()

    {

        if (FreezeHeadRotation)

        {

            eyes.transform.rotation = OriginalHeadRotation;

        }

        else

        {

 

            eyes.transform.Rotate(-rotY, 0, 0);

 

            // localEulerAngles.x comes back between 0 and 360, so values above 180 become negative
            // before clamping and are mapped back afterwards. For example, 290 becomes -70, is
            // clamped to -60 and is written as 300, while 350 becomes -10 and stays 350.
            var clampedX = eyes.transform.localEulerAngles.x;

 

            if (clampedX > 180)

            {

                clampedX = clampedX - 360;

            }

 

            clampedX = Mathf.Clamp(clampedX, -MAX_ROT_Y, MAX_ROT_Y);

 

            if (clampedX < 0)

            {

                clampedX = clampedX + 360;

            }

 

            eyes.transform.localEulerAngles = new Vector3(clampedX, 0, 0);

        }

    }

 

    /// <summary>
    /// Returns the nearest object tagged ObjectSpawnPoint, or null when none exists; on equal
    /// distances the first one found is kept.
    /// </summary>
    public GameObject GetClosestObjectSpawnPoint()

    {

        GameObject[] gos = GameObject.FindGameObjectsWithTag("ObjectSpawnPoint");

 

        GameObject closestObject = null;

        float bestDistance = Mathf.Infinity;

        foreach (GameObject go in gos)

        {

            float dist = Vector3.Distance(transform.position, go.transform.position);

            if (dist < bestDistance)

            {

                bestDistance = dist;

                closestObject = go;

            }

        }

        return closestObject;

    }

 

}
