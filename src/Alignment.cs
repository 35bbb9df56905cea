/*
 * Corner and middle positions, with None as the default zero value.
 */
using UnityEngine;

public enum Alignment
{
    None,
    LeftTop,
    RightTop,
    LeftBot,
    RightBot,
    MiddleTop,
    MiddleBot
}
