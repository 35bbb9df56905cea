/*
 * Declares a class with no members, so it holds no state and does nothing when used.
 */
using UnityEngine;
using UnityEngine.UI;

public class ABTest_SwitchManager {
}
