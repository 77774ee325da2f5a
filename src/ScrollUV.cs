using UnityEngine;

/// <summary>
/// Empty; has no effect as written.
/// </summary>
public class ScrollUV : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
