/*
 * Turns pointer events into a pressed flag, m_Status, and two kinds of callbacks: public delegate
 * fields and private UnityEvents managed through Add, Remove and Clear. Pointer down sets the flag
 * and fires down, then onDown. Pointer exit clears the flag and fires exit.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class UIButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    /// <summary>
    /// Public so input readers can clear it; clearing it before release also suppresses the
    /// following up callbacks.
    /// </summary>
    public bool m_Status = false;
    public delegate void Exit();
    public delegate void Down();
    public delegate void Up();
    public Exit exit;
    public Down down;
    public Up up;

    private UnityEvent onDown = new UnityEvent();
    private UnityEvent onUp = new UnityEvent();

    public void OnPointerDown(PointerEventData eventData)
    {
        m_Status = true;
        if (down != null)
        {
            down();
        }
        if (onDown != null)
        {
            onDown.Invoke();
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        m_Status = false;
        if (exit != null)
        {
            exit();
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // Releasing after the pointer has left, or after the flag was cleared elsewhere, fires
        // nothing.
        if (!m_Status)
        {
            return;
        }
        if (up != null)
        {
            up();
        }
        if (onUp != null)
        {
            onUp.Invoke();
        }
        // Reset only after the callbacks, so they still see the pressed state.
        m_Status = false;
    }

    public void AddOnDown(UnityAction call)
    {
        onDown.AddListener(call);
    }

    public void RemoveOnDown(UnityAction call)
    {
        onDown.RemoveListener(call);
    }

    public void ClearOnDown()
    {
        onDown.RemoveAllListeners();
    }

    public void AddOnUp(UnityAction call)
    {
        onUp.AddListener(call);
    }

    public void RemoveOnUp(UnityAction call)
    {
        onUp.RemoveListener(call);
    }

    public void ClearOnUp()
    {
        onUp.RemoveAllListeners();
    }
}
