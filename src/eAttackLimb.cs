/*
 * Left and right hands, then feet, valued 0 to 3.
 */
using UnityEngine;

public enum eAttackLimb {
	Hand_L, //0
	Hand_R,
	Foot_L,
	Foot_R,
}
