using UnityEngine;
using UnityEngine.SceneManagement;

public class EndGameHandler : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {

        if (other.tag == "Player")
        {
            // Sound is stopped before loading the blender scene.
            AkSoundEngine.StopAll();
            SceneManager.LoadScene("Island Blender");
        }
    }
}
