/*
 * The level-start popup. Open reads the current level index, fills the 1-based title, the enemy
 * count, the weapon-reward text and sprite, and then activates the object. While enabled, the play
 * and close buttons' up delegates call Play and Close, and the popup is registered with
 * BackButton. Each difficulty button calls SetMode with its own array index. SetMode informs
 * DynamicDifficultyManager, selects that button and saves the mode through Data.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIDifficultySelection : MonoBehaviour, IPopup
{
    private int level;
    private DynamicDifficultyManager manager;

    [SerializeField]
    private Text title;

    [SerializeField]
    private Text content1;

    [SerializeField]
    private Text content2;

    [SerializeField]
    private Image imageWeapon;

    [SerializeField]
    private UIButton playButton;

    [SerializeField]
    private UIButton closeButton;

    [SerializeField]
    private UIDifficultyButton[] difficultyButton;

    public UIWeaponReward WeaponReward { get { return weaponReward; } }
    [SerializeField, HideInInspector]
    private UIWeaponReward weaponReward;

    /// <summary>
    /// AddOnUp listeners are never removed here, so they are added once in Start rather than on
    /// every enable.
    /// </summary>
    private void Start()
    {
        SetDifficultyButtons();
    }

    private void OnEnable()
    {
        // Adding in OnEnable and removing in OnDisable keeps exactly one subscription per enable
        // cycle.
        playButton.up += Play;
        closeButton.up += Close;

        // Reapplies the saved difficulty whenever the popup opens.
        SetMode(Data.DifficultySelected());
        BackButton.AddPopup(this);
    }

    private void OnDisable()
    {
        playButton.up -= Play;
        closeButton.up -= Close;
        BackButton.RemovePopup(this);

    }

    public void RemovePopup()
    {
        Close();
    }

    private void Close()
    {
        gameObject.SetActive(false);
        UIManager.LoadScene("LevelSelect");
    }

    public void SetMode(int mode)
    {
        if (!manager)
        {
            manager = Locator.Get<DynamicDifficultyManager>();
        }

        manager.DifficultySelected(mode);
        difficultyButton[IndexUtility.Clamp(difficultyButton, mode)].Select();

        Data.DifficultySelected(mode);
    }

    public void Open()
    {
        level = SceneManagement.LevelIndex;
        SetTitle();
        SetContent1();
        SetContent2();
        SetWeaponSprite();

        gameObject.SetActive(true);
    }

    private void SetTitle()
    {
        // Level index 0 shows "Level 1".
        title.text = string.Format("Level {0}", level + 1);
    }

    private void SetContent1()
    {
        content1.text = string.Format("Mission: Defeat {0}  enemies", TimeManager.Enemies(level));
    }

    private void SetContent2()
    {
        // The reward text depends on whether this level's reward weapon id is already unlocked.
        if (Data.WeaponUnlocked(weaponReward.GetElement(level).id))
        {
            content2.text = "You have already unlocked the permanent weapon";
        }
        else
        {
            content2.text = string.Format("Finish mission within {0} and get this permanent weapon", TimeManager.FormatTimeRequire(level));
        }
    }

    private void SetWeaponSprite()
    {
        imageWeapon.sprite = WeaponReward.GetSprite(level);
    }

    // Set buttons
    private void SetDifficultyButtons()
    {
        for (int i = 0; i < difficultyButton.Length; i++)
        {
            // The copy gives each lambda its own index; capturing i directly would give every
            // button the final value of i.
            int mode = i;
            difficultyButton[i].AddOnUp
            (
                () =>
                {
                    SetMode(mode);
                }
            );
        }
    }

    public void Play()
    {
        gameObject.SetActive(false);
        // Level index 4 loads the scene "Level5".
        UIManager.LoadScene(string.Format("Level{0}", level + 1));
    }
}
