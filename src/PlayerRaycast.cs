/*
 * Each frame casts a ray from the player's view and stores the first object hit and its distance;
 * menu buttons and toggles read ObjectInSight. In VR the ray comes from HeadRaycaster; otherwise
 * it goes through the centre of the PlayerHead camera.
 */
using UnityEngine;

public class PlayerRaycast : MonoBehaviour {

  public GameObject PlayerHead;
  [HideInInspector] public GameObject ObjectInSight;

  /// <summary>
  /// The mask is inverted for the raycast, so every layer except these is hit.
  /// </summary>
  public LayerMask LayerToIgnore;
  [HideInInspector] public float HitDistance;

  public RaycastHit hit;

  // Use this for initialization
  void Start () {
    if (PlayerHead == null) {
      Debug.Log("Player Head not Defined in PickUpObject.cs");
    }
  }

  // Update is called once per frame
  void Update () {
      // Any exception is logged, and ObjectInSight keeps its value from the last successful check.
      try {
      CheckObjectInSight();
      } catch {
        Debug.Log("Highlighter Failed. #FIXME");
      }
  }

  void CheckObjectInSight () {
    Ray ray;
    if (GetComponent<VRController>().active) {
      ray = GetComponentInChildren<HeadRaycaster>().head_ray;
    }
    else {
    ray = PlayerHead.GetComponent<Camera>().ScreenPointToRay(new Vector3(Screen.width / 2, Screen.height / 2));
    }

    if (Physics.Raycast(ray, out hit, Mathf.Infinity, ~LayerToIgnore)) {
      ObjectInSight = hit.collider.gameObject;
      // HitDistance is not reset on a miss and keeps the last hit's distance.
      HitDistance = hit.distance;
    } else {
      ObjectInSight = null;
    }
  }
}
