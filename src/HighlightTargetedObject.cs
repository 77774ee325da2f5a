/*
 * Highlights the object the player is looking at by swapping the shaders of its renderer's
 * materials, using orange while glue mode is on. Each frame CheckTargetedObject takes the sight
 * target from PlayerRaycast and the carried object from PickUpObject. Update then compares glue
 * mode with the previous frame and re-tints the current highlight when the mode flips. Original
 * materials are copied into OrigMaterials when a highlight starts and restored from there when it
 * ends.
 */
using System.Collections.Generic;

using UnityEngine;

 

public class HighlightTargetedObject : MonoBehaviour

{

    [HideInInspector] public GameObject HighlightedObject;

 

    /// <summary>
    /// Copies of the highlighted object's original materials. They hold one object at a time, so
    /// the old highlight must be removed before a new one is set.
    /// </summary>
    private List<Material> OrigMaterials;

    private PickUpObject PickUpScript;

    private float MaxHighlightDistance;

    private PlayerRaycast PlayerRaycastScript;

    private GameObject Player;

    private GlueObject GlueScript;

    /// <summary>
    /// Glue state from the previous frame, so shaders change only on the frame the mode flips.
    /// </summary>
    private bool GluingWasEnabled;

 

    private Shader HIGHLIGHT_SHADER;

    private Shader HIGHLIGHT_SHADER_ORANGE;

    private bool is_text;

 

 

    // Start is called before the first frame update

    void Start()

    {

        PlayerRaycastScript = GetComponent<PlayerRaycast>();

        PickUpScript = GetComponent<PickUpObject>();

        // Objects are highlighted only within the same distance at which they can be picked up.
        MaxHighlightDistance = PickUpScript.MAXCARRYDISTANCE;

        GlueScript = GetComponent<GlueObject>();

        Player = GameObject.Find("NVRPlayer");

 

        HIGHLIGHT_SHADER = Shader.Find("Custom/StandardHighlight");

        HIGHLIGHT_SHADER_ORANGE = Shader.Find("Custom/StandardHighlightOrange");

 

 

    }

 

    void Update()

    {

        CheckTargetedObject();

 

        var isGluingEnabled = GlueScript.GetGluingEnabled();

 

        if (this.HighlightedObject && this.GluingWasEnabled && !isGluingEnabled)

        {

            ChangeHighlightShader(HIGHLIGHT_SHADER);

        }

 

        else if (this.HighlightedObject && !this.GluingWasEnabled && isGluingEnabled)

        {

            ChangeHighlightShader(HIGHLIGHT_SHADER_ORANGE);

        }

 

        this.GluingWasEnabled = GlueScript.GetGluingEnabled();

 

    }

 

 

    private void CheckTargetedObject()

    {

        GameObject CarriedObject = PickUpScript.CarriedObject;

        GameObject ObjectInSight = PlayerRaycastScript.ObjectInSight;

        bool ObjectIsHighlightable = false;

 

        if (ObjectInSight)

        {

            if (ObjectInSight.tag == "HighlightableCollider")

            {

                // A collider tagged HighlightableCollider stands in for its parent, which is the
                // object that actually gets highlighted.
                ObjectInSight = ObjectInSight.transform.parent.gameObject;

            }

            ObjectIsHighlightable = ObjectInSight.tag == "Highlightable" || (ObjectInSight.tag == "Interactable" && ObjectInSight.GetComponent<InteractableObject>().carriable) || ObjectInSight.GetComponent<TextHandler>() != null;

            is_text = ObjectInSight.GetComponent<TextHandler>() != null;

            // The lever can be highlighted only when the player is closer than the lever's own
            // turning distance.
            if (ObjectInSight == GameObject.Find("LeverObject"))

            {

                var LeverScript = GameObject.Find("LighthouseLever").GetComponent<LeverController>();

                var LeverPos = ObjectInSight.transform.position;

                var PlayerPos = Player.transform.position;

 

                if (Vector3.Distance(LeverPos, PlayerPos) >= LeverScript.MinDistanceToTurn)

                {

                    ObjectIsHighlightable = false;

                }

            }

        }

        // Nothing new is highlighted while an object is carried, or when the hit is at or beyond
        // the carry distance.
        if (ObjectIsHighlightable && CarriedObject == null && PlayerRaycastScript.HitDistance < MaxHighlightDistance)

        {

            if (HighlightedObject != ObjectInSight)

            {

                if (HighlightedObject != null && HighlightedObject != ObjectInSight) SetObjectHighlight(HighlightedObject, false);

                HighlightedObject = ObjectInSight;

                SetObjectHighlight(ObjectInSight, true);

            }

        }

        else

        {

            if (HighlightedObject != null)

            {

                // If the same object stays in sight but stops qualifying, for example by moving
                // out of range, it stays highlighted until the sight target changes or something
                // is picked up.
                if (HighlightedObject != ObjectInSight || CarriedObject)

                {

                    SetObjectHighlight(HighlightedObject, false);

                    HighlightedObject = null;

                }

            }

        }

    }

 

 

 

 

 

    private void SetObjectHighlight(GameObject obj, bool highlight)

    {

        // Uses the object's own Renderer, or else the first Renderer found under its parent.
        var ObjectRenderer = (obj.GetComponent<Renderer>() == null) ? obj.transform.parent.gameObject.GetComponentInChildren<Renderer>() : obj.GetComponent<Renderer>();

        var ObjectMaterial = ObjectRenderer.materials;

 

        if (highlight)

        {

            this.OrigMaterials = new List<Material>();

            for (int i = 0; i < ObjectMaterial.Length; i++)

            {

                OrigMaterials.Add(new Material(ObjectMaterial[i]));

                if (GlueScript.GetGluingEnabled())

                {

                    ObjectMaterial[i].shader = HIGHLIGHT_SHADER_ORANGE;

                }

                else

                {

                    ObjectMaterial[i].shader = HIGHLIGHT_SHADER;

                }

            }

        }

        else

        {

            for (int i = 0; i < ObjectMaterial.Length; i++)

            {

                ObjectMaterial[i] = new Material(OrigMaterials[i]);

            }

        }

 

        // Renderer.materials returns an array, so the edited array must be assigned back for the
        // changes to take effect.
        if (obj.GetComponent<Renderer>() == null)
        {
            obj.transform.parent.gameObject.GetComponentInChildren<Renderer>().materials = ObjectMaterial;
        }
        else
        {
            obj.GetComponent<Renderer>().materials = ObjectMaterial;
        }

    }

    private void ChangeHighlightShader(Shader highlightShader)

    {

        var ObjectRenderer = (HighlightedObject.GetComponent<Renderer>() == null) ? HighlightedObject.transform.parent.gameObject.GetComponentInChildren<Renderer>() : HighlightedObject.GetComponent<Renderer>();

        var matArray = ObjectRenderer.materials;

 

        for (int i = 0; i < matArray.Length; i++)

        {

            // Each material is rebuilt from its saved original before the new shader is applied.
            // This needs OrigMaterials to have as many entries as the renderer has materials.
            matArray[i] = new Material(OrigMaterials[i]);

            matArray[i].shader = highlightShader;

        }

 

        ObjectRenderer.materials = matArray;

    }

}
