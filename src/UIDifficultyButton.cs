/*
 * A UIButton with a Toggle and two sprites. Select and Unselect set both the toggle and the
 * sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIDifficultyButton : UIButton
{
    [SerializeField]
    private Image image;

    [SerializeField]
    private Toggle toggle;

    [SerializeField]
    private Sprite unselected;

    [SerializeField]
    private Sprite selected;

    public void Unselect()
    {
        toggle.isOn = false;
        SetSpriteUnselected();
    }

    public void Select()
    {
        toggle.isOn = true;
        SetSpriteSelected();
    }

    public void SetSpriteUnselected()
    {
        image.sprite = unselected;
    }

    public void SetSpriteSelected()
    {
        image.sprite = selected;
    }

    /// <summary>
    /// Syncs the sprite to the toggle's current state.
    /// </summary>
    public void ToggleValueChange()
    {
        if (toggle.isOn)
        {
            SetSpriteSelected();
        }
        else
        {
            SetSpriteUnselected();
        }
    }
}
