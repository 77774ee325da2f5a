using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// World-space pause menu. The pause button toggles it and places it 2 units in front of the player
/// along the level view direction, 1.6 units above the player's position, turned to face that
/// direction. It hides itself when the head is more than 5 units away. It also tracks the visible
/// side panel and its button.
/// </summary>
public class MenuController : MonoBehaviour
{
    public GameObject Menu;
    public GameObject CurrentSidePanel;
    public GameObject SelectedBtn;
    public GameObject QuitModal;

    GameObject Player;
    GameObject PlayerHead;

    // Use this for initialization
    void Start()
    {
        Menu.SetActive(false);
        Player = GameObject.FindWithTag("Player");
        PlayerHead = GameObject.Find("Head");
        CurrentSidePanel.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        if (InputManager.GetPauseButton()) {
            TogglePauseMenu();
        }

        if (Menu.activeSelf && Vector3.Distance(Menu.transform.position, PlayerHead.transform.position) > 5)
        {
            Menu.SetActive(false);
        }
    }

    public void TogglePauseMenu()
    {
        if (!Menu.activeSelf)
        {

            float menuPositionDist = 2;
            float menuPositionY = 1.6f;
            Vector3 headForwardNoY = PlayerHead.transform.forward;
            // Zeroing y keeps looking up or down from tilting the menu's placement.
            headForwardNoY[1] = 0;
            Vector3 playerPosition = Player.transform.position;
            // Example: head forward (0.6, -0.5, 0.8) flattens to (0.6, 0, 0.8), already unit
            // length, giving an offset of (1.2, 0, 1.6).
            Vector3 newMenuPosition = playerPosition + (Vector3.Normalize(headForwardNoY) * menuPositionDist);
            float newMenuPositionY = newMenuPosition.y + menuPositionY;
            Menu.transform.position = new Vector3(newMenuPosition.x, newMenuPositionY, newMenuPosition.z);

            // Signed angle about world up from the menu's forward to the flattened view; rotating
            // by it lines the two up.
            float angle = Vector3.SignedAngle(Menu.transform.forward, headForwardNoY, Vector3.up);

            Menu.transform.RotateAround(Menu.transform.position, Vector3.up, angle);

            // The quit modal is closed every time the menu opens.
            QuitModal.SetActive(false);
        }

        // Runs in both cases: opens the menu after placing it, or closes it.
        Menu.SetActive(!Menu.activeSelf);
    }

    public void SetCurrentSidePanel(GameObject newSidePanel, GameObject button) {
        CurrentSidePanel.SetActive(false);
        CurrentSidePanel = newSidePanel;
        newSidePanel.SetActive(true);

        // SelectedBtn must hold a MenuButton here; its sprite resets before the new button is
        // stored.
        SelectedBtn.GetComponent<MenuButton>().DeSelect();
        SelectedBtn = button;

        // Keeps the UI EventSystem's selection in step with the menu's own selection.
        EventSystem.current.SetSelectedGameObject(button);
    }
}
