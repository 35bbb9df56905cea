// The player's world-recentering component from the FPS kit; FPSPlayer only looks it up.
using UnityEngine;

public class WorldRecenter : MonoBehaviour
{
}
