/*
 * A level platform in the scene. A click, ignored while the power-up canvas is open, asks
 * NewLevelSelectManager to show this level. It also holds the platform's locked flag, which starts
 * true until UnlockLevel clears it.
 */
using UnityEngine;

public class LevelSelected : MonoBehaviour
{
    private UIManager UI;

    [SerializeField]
    private int level;

    [SerializeField]
    private bool isLocked = true;

    private void OnMouseDown()
    {
        if (!UI)
        {
            UI = Locator.Get<UIManager>();
        }

        if (UI && UI.m_PowerUpCanvas.activeSelf)
            return;

        SetLevelSelected();
    }

    private void SetLevelSelected()
    {
        NewLevelSelectManager.instance.SetLevel(level);
    }
    
    public void SetLevelSelected(int levelToZoom)
    {
        NewLevelSelectManager.instance.SetLevel(levelToZoom);
    }

    public void UnlockLevel()
    {
        isLocked = false;
    }

    public bool GetState()
    {
        return isLocked;
    }
}
