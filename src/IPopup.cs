using UnityEngine;

public interface IPopup
{
    //Remove the popup.
    void RemovePopup();
}
