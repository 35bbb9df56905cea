// The hit-effects component on the weapons object from the FPS kit; FPSPlayer only looks it up.
using UnityEngine;

public class WeaponEffects : MonoBehaviour
{
}
