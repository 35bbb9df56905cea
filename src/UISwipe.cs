using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// This class handles how the player interacts with the touchcontroller and effects some components if the direction returns a native gesture.
/// </summary>
public class UISwipe : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	/* ------------------------------------------------------------------------------------- */
	//PUBLIC SECTION

	public delegate void OnSwipeLeft();
	public delegate void OnSwipeRight();

	public SwipeDirection Direction { get; set; }

	/* ------------------------------------------------------------------------------------- */
	//PRIVATE SECTION
	private Vector2 startPosition;

	public OnSwipeLeft onSwipeLeft;
	public OnSwipeRight onSwipeRight;	
	
	// The minimum swiping distance that will trigger an action, otherwise it will stop.
	private float swipeResistanceX = 50;		
	
	void Start()
	{
		Direction = SwipeDirection.None;
	}

    /// <summary>
    /// The method below handles the UIDirection of the player when the player starts swiping. 
    /// </summary>
    /// <param name="data"></param>
	public void OnPointerDown(PointerEventData data)
	{		
		startPosition = data.position;
	}
	
	public void OnPointerUp(PointerEventData data)
	{
		Vector2 deltaPosition = startPosition - data.position;
		if(Mathf.Abs(deltaPosition.x) > swipeResistanceX)
		{
            // chain operator to set right or left.
            Direction |= deltaPosition.x < 0 ? SwipeDirection.Right : SwipeDirection.Left;
			HorizontalAction();
        }
	}
	
	public bool IsSwiping(SwipeDirection dir)
	{
		return (Direction & dir) == dir;
	}

    /// <summary>
    /// This action handles the info pane horizontal movement if the player has swiped the screen. The info pane contains the weapon object in the shop menu.
    /// </summary>
	void HorizontalAction()
	{
		switch(Direction)
		{
			case SwipeDirection.Left:
				if (onSwipeLeft != null)
					onSwipeLeft();
			break;
						
			case SwipeDirection.Right:
				if (onSwipeRight != null)
					onSwipeRight();
			break;
		}

		// Reset Direction
		Direction = SwipeDirection.None;
	}
}
