using UnityEngine;

/// <summary>
/// This will call SaveLife FallingDown() and show the save me panel
/// when the avatar falls
/// </summary>
public class KillOnExit : MonoBehaviour
{
    UIManager UI;

    void Start()
    {
        UI = Locator.Get<UIManager>();
    }

    void OnTriggerExit(Collider o)
    {
        if (o.CompareTag("Player"))
            if (UI)
            {
                UI.m_SaveLifeButton.FallingDown();
                UI.saveMe.gameObject.SetActive(true);
            }
    }
}
