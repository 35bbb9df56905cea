// Marks the root of the on-screen touch controls, which the death popups hide and show again.
using UnityEngine;

public class TouchController : MonoBehaviour
{
}
