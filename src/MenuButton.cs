using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Menu tab button driven by the player's view raycast instead of UI pointer events. It swaps
/// between original, highlight and selected sprites. Clicking an unselected button that has a
/// SidePanel asks MenuController to show that panel, and the controller deselects the previous
/// button.
/// </summary>
public class MenuButton : MonoBehaviour
{
    public GameObject SidePanel;
    public MenuController Menu;

    /// <summary>
    /// Set in the inspector on the button that starts selected; Start applies its sprite.
    /// </summary>
    public bool Selected;
    public Sprite OriginalSprite;
    public Sprite HighlightSprite;
    public Sprite SelectedSprite;

    PlayerRaycast PlayerRc;
    bool Highlighted;
    Image ImageComponent;

    // Use this for initialization
    void Start()
    {
        PlayerRc = GameObject.FindWithTag("Player").GetComponent(typeof(PlayerRaycast)) as PlayerRaycast;
        ImageComponent = GetComponent<Image>();

        if (Selected) {
            Select();
        }

    }

    // Update is called once per frame
    void Update()
    {

        bool MouseHoveredButton = PlayerRc.ObjectInSight != null &&
                                        PlayerRc.ObjectInSight.Equals(gameObject);

        // Selected buttons ignore hovering, so their selected sprite stays.
        if(!Selected && !Highlighted && MouseHoveredButton) {
            Highlight();
        }

        if(!Selected && Highlighted && !MouseHoveredButton) {
            UnHighlight();
        }

        if(SidePanel && !Selected && MouseHoveredButton && InputManager.GetLeftMousePressedDown()) {
            Menu.SetCurrentSidePanel(SidePanel, this.gameObject);
            // Clearing Highlighted before Select lets the hover highlight apply again after this
            // button is later deselected.
            UnHighlight();
            Select();
        }
    }

    void Highlight() {
        ImageComponent.sprite = HighlightSprite;
        Highlighted = true;
    }

    void UnHighlight() {
        ImageComponent.sprite = OriginalSprite;
        Highlighted = false;
    }

    void Select() {
        ImageComponent.sprite = SelectedSprite;
        Selected = true;
    }

    public void DeSelect() {
        ImageComponent.sprite = OriginalSprite;
        Selected = false;
    }

}
