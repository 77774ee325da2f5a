/*
 * Gives a carriable physics object its pick-up, glue and respawn behaviour. A carrier calls Grab
 * to make the object float, freeze its rotation, attach a particle effect and stop colliding with
 * the player. It then calls Move and Rotate each frame, and Drop or Detach to hand the object back
 * to physics. While the object is sticky, touching another stickable Interactable object joins the
 * two with a FixedJoint and merges their ObjectCluster sets, which all members share by reference.
 * Entering water or leaving the world boundary waits one second, then respawns the object alone or
 * reports to its cluster so the group respawns together.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class InteractableObject : MonoBehaviour {
    // Mechanics
    [HideInInspector] public ObjectCluster Cluster;
    /// <summary>
    /// While true, collisions with other stickable Interactable objects glue them on; Grab sets it
    /// when gluing is enabled, MergeClusters sets it on joined objects, and Drop and Detach clear
    /// it.
    /// </summary>
    [HideInInspector] public bool isSticky;

    // Respawning
    public Vector3 StartPosition;
    /// <summary>
    /// Start overwrites these with the pose the object has in the scene, and SingleRespawn puts the
    /// object back there.
    /// </summary>
    public Quaternion StartRotation;
    /// <summary>
    /// Template found by name in Start; Grab instantiates a copy of it as a child of this object.
    /// </summary>
    GameObject Particles;
    private GameObject InstantiatedParticles;

    /// <summary>
    /// Collision sound cooldown in frames: a played hit sets it to 60 and Update counts it down
    /// once per frame, so at most one sound plays every 60 frames.
    /// </summary>
    private int frameTimer;

    /// <summary>
    /// Last object touched; any collision exit clears it, so isColliding reports whether a contact
    /// began since the last exit.
    /// </summary>
    private GameObject collidingObject;
    Rigidbody RB;

    private GlueObject GlueScript;
    /// <summary>
    /// Gluing state seen on the previous frame, compared in Update to catch the moment the player
    /// switches gluing on or off.
    /// </summary>
    private bool GluingWasEnabled;
    /// <summary>
    /// Start colour of the template, kept so a copied effect can be put back to it when gluing
    /// turns off.
    /// </summary>
    private ParticleSystem.MinMaxGradient OriginalParticleColor;

    /// <summary>
    /// Blocks a second respawn coroutine while one is pending; SingleRespawn clears it.
    /// </summary>
    public bool Respawning;

    /// <summary>
    /// Gluing needs stickable on both objects; PickUpObject checks carriable before grabbing.
    /// </summary>
    public bool stickable=true, carriable=true;

    // Use this for initialization
    void Start () {
        StartPosition = transform.position;
        StartRotation = transform.rotation;
        frameTimer = 0;
        // May be null: Grab then returns at once, and Drop skips its physics reset.
        RB = gameObject.GetComponent<Rigidbody>();

        Particles = GameObject.Find("MagicParticles");
        GlueScript = GameObject.FindWithTag("Player").GetComponent<GlueObject>();

        OriginalParticleColor = Particles.GetComponent<ParticleSystem>().main.startColor;

    }
    void Update() {

        if (frameTimer > 0) {
            frameTimer--;
        }

        bool GluingEnabled = GlueScript.GetGluingEnabled();

        // Recolours only on a switch between frames, and only while a particle copy exists, which
        // is between Grab and Drop.
        if (InstantiatedParticles && GluingWasEnabled && !GluingEnabled) {
            ChangeParticleColor(OriginalParticleColor);
        }
        else if (InstantiatedParticles && !GluingWasEnabled && GluingEnabled) {
            ParticleSystem.MinMaxGradient newColor = new ParticleSystem.MinMaxGradient();
            // Same fixed colour Grab gives the effect of a sticky object.
            newColor.color = new Color(255 / 255.0f, 128 / 255.0f, 0 / 255.0f, 255 / 255.0f);
            ChangeParticleColor(newColor);
        }

        GluingWasEnabled = GluingEnabled;

    }

    private void ChangeParticleColor(ParticleSystem.MinMaxGradient color) {
        // MainModule is a struct handle; assigning startColor through the local copy still changes
        // the particle system.
        ParticleSystem.MainModule main = InstantiatedParticles.GetComponent<ParticleSystem>().main;
        main.startColor = color;
    }
	
	private void OnCollisionEnter (Collision collision)
    {

        collidingObject = collision.transform.gameObject;

        AudioSource objectSound = GetComponent<AudioSource>();
        // Plays only if the object has an AudioSource and the cooldown has run out.
        if (objectSound != null && frameTimer == 0) {
            
            frameTimer = 60;
            objectSound.Play();
        }

        // Gluing needs this object sticky, the other tagged Interactable, and both stickable; the
        // tag check is relied on to mean the other object has an InteractableObject.
        if (isSticky && collidingObject.tag == "Interactable" && collidingObject.GetComponent<InteractableObject>().stickable && stickable) {

            // Skips objects already in this group, so repeated contacts inside a glued group add
            // no extra joints.
            if (Cluster == null || !Cluster.Contains(collidingObject)) {
                Glue(collidingObject);
            }

        }
        
	}

    private void OnCollisionExit ()
    {
        collidingObject = null;
    }

    /// <summary>
    /// Hands the object back to physics: gravity and rotation on, velocity zeroed, particle copy
    /// destroyed. Joints and cluster stay, so a glued group falls together. Player collisions are
    /// restored even without a Rigidbody.
    /// </summary>
    public void Drop() {
        this.isSticky = false;
        if(RB != null) {
            RB.useGravity = true;
            RB.freezeRotation = false;
            RB.velocity = Vector3.zero;
            if (InstantiatedParticles != null) {
                Destroy(InstantiatedParticles);
            }
        }

        SetIgnoreCollisionWithPlayer(false);
               
    }

    public void Grab () {

        // Without a Rigidbody nothing happens, not even the particles or the player-collision
        // change.
        if(RB==null) {
            return;
        }
        RB.freezeRotation = true;
        RB.useGravity = false;

        // Stickiness is decided once at grab time from the player's gluing setting; Update
        // afterwards only recolours the particles.
        if (GlueScript.GetGluingEnabled()) this.isSticky = true;

        InstantiatedParticles = Instantiate(Particles, transform.position, Quaternion.identity);
        InstantiatedParticles.transform.parent = this.transform;
        // Setting scale 1 after parenting makes the effect follow the object's own scale.
        InstantiatedParticles.transform.localScale = new Vector3(1, 1, 1);

        if (isSticky) {
            ParticleSystem.MainModule main = InstantiatedParticles.GetComponent<ParticleSystem>().main;
            main.startColor = new Color(255 / 255.0f, 128 / 255.0f, 0 / 255.0f, 255 / 255.0f);
        }

        // A clustered object makes every member ignore the player, so a carried group does not
        // push the player.
        if (Cluster != null) {
            foreach (GameObject go in Cluster.GetGameObjects()) {
                go.GetComponent<InteractableObject>().SetIgnoreCollisionWithPlayer(true);
            }
        }else
        {
            SetIgnoreCollisionWithPlayer(true);
        }

   

    }

    /// <summary>
    /// Despite the parameter name, true disables contact between the player's collider and every
    /// collider on this object and its children; false restores it.
    /// </summary>
    void SetIgnoreCollisionWithPlayer(bool collide) {
        Collider playerColl = GameObject.FindGameObjectWithTag("Player").GetComponent<Collider>();
        Collider[] GameObjectColliders = gameObject.GetComponentsInChildren<Collider>();
        foreach(Collider coll in GameObjectColliders) {
            Physics.IgnoreCollision(coll, playerColl, collide);
        }
    }

    public void SetGravity(bool gravity) {
        RB.useGravity = gravity;
    }

    /// <summary>
    /// Plays the pop sound and puts a FixedJoint on the touched object, connected to this
    /// Rigidbody, before merging the two groups.
    /// </summary>
    void Glue (GameObject collidingObject) {
        AkSoundEngine.PostEvent("Play_pop", gameObject);

        collidingObject.AddComponent<FixedJoint>().connectedBody = this.RB;

        MergeClusters(collidingObject);
        
    }

    /// <summary>
    /// Handles four cases by which of the two objects already has a cluster. CombinedObjects
    /// gathers the objects joining this object's group, which are then made floating, sticky and
    /// player-ignoring. Example: this object A is alone and touches B in {B, C}; A joins B's
    /// cluster and CombinedObjects is {B, C}.
    /// </summary>
    void MergeClusters (GameObject collidingObject) {
        ObjectCluster ObjectClusterCollidingObject = collidingObject.GetComponent<InteractableObject>().Cluster;

        HashSet<GameObject> CombinedObjects = new HashSet<GameObject>();

        if (Cluster == null && ObjectClusterCollidingObject == null) {
            CombinedObjects.Add(collidingObject);
            Cluster = new ObjectCluster();
            Cluster.Add(gameObject);
            Cluster.Add(collidingObject);
            collidingObject.GetComponent<InteractableObject>().Cluster = Cluster;
            // The new cluster goes into the global list; Merge later removes clusters it absorbs.
            EnvironmentVariables.ObjectClusters.Add(Cluster);
        }

        else if (Cluster == null && ObjectClusterCollidingObject != null) {
            // Members are copied into CombinedObjects before this object is added to that cluster,
            // so this object is not among them.
            CombinedObjects.UnionWith(ObjectClusterCollidingObject.GetGameObjects());
            collidingObject.GetComponent<InteractableObject>().Cluster.Add(this.gameObject);
            Cluster = collidingObject.GetComponent<InteractableObject>().Cluster;
        }

        else if (Cluster != null && ObjectClusterCollidingObject == null) {
            CombinedObjects.Add(collidingObject);
            Cluster.Add(collidingObject);
            collidingObject.GetComponent<InteractableObject>().Cluster = Cluster;
        }

        else {
            CombinedObjects.UnionWith(ObjectClusterCollidingObject.GetGameObjects());
            // Merge points the other cluster's members at this cluster and empties the other one.
            Cluster.Merge(ObjectClusterCollidingObject);
        }

        foreach (GameObject o in CombinedObjects) {
            o.GetComponent<Rigidbody>().useGravity = false;
            o.GetComponent<InteractableObject>().isSticky = true;
            o.GetComponent<InteractableObject>().SetIgnoreCollisionWithPlayer(true);
        }
    }

    /// <summary>
    /// Removes every FixedJoint on this object and its children and drops its cluster reference.
    /// Joints sit on the touched object, so breaking a whole group needs Detach on every member, as
    /// ObjectCluster.DetachAll does. The cluster set itself is not changed here.
    /// </summary>
    public void Detach () {

        this.isSticky = false;

        // "detach" from glued clusters: remove fixed joints
        foreach (FixedJoint hinge in GetComponentsInChildren<FixedJoint>()) {
            Destroy(hinge);
        }

        // The Player-tagged object is expected to carry a PickUpObject.
        GameObject CarriedObject = GameObject.FindGameObjectWithTag("Player").GetComponent<PickUpObject>().CarriedObject;

        // Gravity is restored unless this object is the carried one, which keeps floating.
        bool thisObjectIsCarried = CarriedObject != null && CarriedObject.GetInstanceID().Equals(gameObject.GetInstanceID());

        if (!thisObjectIsCarried)
            RB.useGravity = true;
        // Clears only this object's reference; ObjectCluster.DetachAll replaces the set
        // afterwards.
        Cluster = null;

        SetIgnoreCollisionWithPlayer(false);

    }

    /// <summary>
    /// Zeroes velocity so physics does not fight the move, then lerps by deltaTime times
    /// MovementSmoothing. For example, a smoothing of 5 at a 0.02 s frame covers 10% of the
    /// remaining gap in each call.
    /// </summary>
    public void Move (Vector3 position, float MovementSmoothing) {

        RB.velocity = Vector3.zero;
        transform.position = Vector3.Lerp(transform.position, position, Time.deltaTime * MovementSmoothing);
    }

    public void Rotate (Vector3 direction, float RotationVelocity) {
        // Turns by direction times RotationVelocity in world space on each call, with no
        // frame-time scaling.
        transform.Rotate(direction * RotationVelocity, Space.World);
    }

    public bool isColliding () {
        return collidingObject != null;
    }

    private void OnTriggerEnter(Collider col)
    {
        // Water triggers on entering, the world boundary on leaving; the Respawning flag stops a
        // second coroutine from starting.
        if (col.tag == "water" && !Respawning)
        {
            Respawning = true;
            StartCoroutine(ReSpawn());              
        }
    }
    private void OnTriggerExit(Collider col)
    {
        if ((col.tag == "WorldBoundary") && !Respawning)
        {
            Respawning = true;
            StartCoroutine(ReSpawn());
        }
    }

    public void SingleRespawn()
    {
        // Objects parented under "Blockage" go to the "RockRespawn" object's position; all others
        // go to their start position.
        if (transform.parent != null && transform.parent.name == "Blockage") {
            transform.position = GameObject.Find("RockRespawn").transform.position;
        }
        else {
            transform.position = this.StartPosition;
        }
        transform.rotation = this.StartRotation;
        Respawning = false;


    }

    IEnumerator ReSpawn()
    {
        // Waits one second before resetting velocity and position.
        yield return new WaitForSeconds(1.0f);
        if (RB != null)
        {
            RB.freezeRotation = false;
            RB.velocity = Vector3.zero;
        }

        // A clustered object only reports; the cluster respawns all members once every one of them
        // has reported.
        if (Cluster == null)
        {
            SingleRespawn();
        }
        else {
            Cluster.ObjectUnderWater();
        }
    }

}
