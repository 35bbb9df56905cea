/*
 * Tracks one touch while this UI element is pressed and exposes its per-frame drag as
 * m_DistanceMoved. OnPointerDown picks the touch and records its position, Update turns each move
 * into a scaled delta, and OnPointerUp zeroes it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIMovementTouch : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public Touch touch;

    private bool pointerDown;

    private Vector2 m_PreviousPosition;
    public Vector2 m_DistanceMoved;

    private int touchIndex; //To know which touch is being used and how many

	// Update is called once per frame
	void Update ()
    {
        if(pointerDown && Input.touchCount > 0)
        { 
            // Clamping keeps the index valid when fewer touches remain than when the press began.
            touch = Input.touches[Mathf.Min(touchIndex, Input.touchCount - 1)];
            if(touch.position != m_PreviousPosition)
            {
                m_DistanceMoved = touch.position - m_PreviousPosition;
            }
            else
            {
                m_DistanceMoved = Vector2.zero;
            }

            // For example, a 20-pixel move at deltaTime 0.02 gives a length of 0.4.
            m_DistanceMoved *= Time.deltaTime;

            m_PreviousPosition = touch.position;
        }
	}

    // The object provides the interface for the touche events
    public void OnPointerDown(PointerEventData eventData)
    {
        pointerDown = true;

        // Two or more touches select index 1; with no touches, touch keeps its last value.
        if (Input.touchCount > 1)
        {
            touchIndex = 1;
            touch = Input.touches[touchIndex];
        }
        else if(Input.touchCount > 0)
        {
            touchIndex = 0;
            touch = Input.touches[touchIndex];
        }

        m_PreviousPosition = touch.position;
    }

    public int GetTouchIndex()
    {
        return touchIndex;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        pointerDown = false;
        m_DistanceMoved = Vector2.zero;
    }
}
