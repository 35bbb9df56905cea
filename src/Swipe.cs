using UnityEngine;

public class Swipe
{

    private Vector3 mousePosition;
    private Vector2 touchPosition;
    private float swipeResistanceX = 50.0f;
    public SwipeDirection Direction { get; set; } //The direction of the swipe, set by the Update function

    public void Update()
    {

        Direction = SwipeDirection.None;
    }

    public bool IsSwiping(SwipeDirection dir)
    {
        return (Direction & dir) == dir;
    }
}
