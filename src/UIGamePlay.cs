/*
 * Groups HUD references into two serializable structs and exposes their fields through read-only
 * properties. While enabled, the next and previous buttons' up delegates switch the player's
 * weapon through PlayerWeapons, which is fetched from Locator. ActiveAllPopups shows or hides
 * every popup object together.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class UIGamePlay : MonoBehaviour
{
    [SerializeField]
    private UIButton prevButton;

    [SerializeField]
    private UIButton nextButton;

    [SerializeField]
    private Normal _normal;

    [SerializeField]
    private Controls _controls;

    [SerializeField]
    private GameObject[] popup;

    #region Getters

    /// <summary>
    /// Normal and Controls are structs, so these getters return copies, and changing a field on the
    /// result does not change the stored value.
    /// </summary>
    public Normal normal { get { return _normal; } }
    public Controls controls { get { return _controls; } }

    // Normal
    public GameObject cubePanel { get { return _normal.cubePanel; } }
    public Image crosshairs { get { return _normal.crosshairs; } }
    public Image tapIcon { get { return _normal.tapIcon; } }
    public Text tapLabel { get { return _normal.tapLabel; } }
    public Sprite tapSprite { get { return _normal.tapSprite; } }
    public Sprite swapSprite { get { return _normal.swapSprite; } }
    public Sprite noPickupSprite { get { return _normal.noPickupSprite; } }

    // Controls
    public Joystick joystick { get { return _controls.joystick; } }
    public GameObject firePanel { get { return _controls.firePanel; } }
    public Image fireButtonImage { get { return _controls.fireButtonImage; } }
    public GameObject pauseButtonGameObject { get { return _controls.pauseButtonGameObject; } }

    #endregion

    private void OnEnable()
    {
        nextButton.up += SwitchNextWeapon;
        prevButton.up += SwitchPreviousWeapon;
    }

    private void OnDisable()
    {
        nextButton.up -= SwitchNextWeapon;
        prevButton.up -= SwitchPreviousWeapon;
    }

    private void SwitchNextWeapon()
    {
        // Looked up on every press rather than cached.
        PlayerWeapons playerWeapon = Locator.Get<PlayerWeapons>();
        playerWeapon.SwitchToNext();
    }

    private void SwitchPreviousWeapon()
    {
        PlayerWeapons playerWeapon = Locator.Get<PlayerWeapons>();
        playerWeapon.SwitchToPrevious();
    }

    public void ActiveAllPopups(bool value)
    {
        // A null array is skipped, but each element must be assigned.
        if(popup == null) { return; }

        for (int i = 0; i < popup.Length; i++)
        {
            popup[i].SetActive(value);
        }
    }

    /// <summary>
    /// Serializable so each group appears as a nested block in the inspector.
    /// </summary>
    [System.Serializable]
    public struct Normal
    {
        public GameObject cubePanel;

        public Image crosshairs;
        public Image tapIcon;

        public Text tapLabel;

        public Sprite tapSprite;
        public Sprite swapSprite;
        public Sprite noPickupSprite;
    }

    [System.Serializable]
    public struct Controls
    {
        public GameObject firePanel;
        public Image fireButtonImage;
        public Joystick joystick;
        public GameObject pauseButtonGameObject;
    }
}
