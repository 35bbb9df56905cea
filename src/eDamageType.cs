/*
 * Light damage, then heavy, each in four directions, valued 0 to 7.
 */
using UnityEngine;

public enum eDamageType {
	Light_LowToHigh,
	Light_LeftToRight,
	Light_RightToLeft,
	Light_HighToLow,
	Heavy_LowToHigh,
	Heavy_LeftToRight,
	Heavy_RightToLeft,
	Heavy_HighToLow,
}
