/*
 * Registers this panel with BackButton while enabled; the back action deactivates it.
 */
using UnityEngine;

public class UIRemoveAds : MonoBehaviour, IPopup
{
    private void OnEnable()
    {
        BackButton.AddPopup(this);
    }

    private void OnDisable()
    {
        BackButton.RemovePopup(this);
    }

    public void RemovePopup()
    {
        gameObject.SetActive(false);
    }
}
