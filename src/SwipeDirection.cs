/*
 * Horizontal swipe directions, with None as the default zero value.
 */
using UnityEngine;

public enum SwipeDirection
{
    None,
    Left,
    Right
}
