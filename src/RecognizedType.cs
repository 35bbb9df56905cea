/*
 * The kinds a recognized object can be, from Unrecognized at 0 to C10Pickup_Shotgun at 23. The
 * trailing comments track each implicit value, so inserting a member shifts every later number.
 */
using UnityEngine;

public enum RecognizedType {
	Unrecognized, //0
	C10Enemy, //1
	C18Enemy, //2
	C16Enemy, //3
	C10WeaponPickup, //4
	C17WeaponPickup, //5
	C18WeaponPickup, //6
	C10AmmoPickup, // 7
	C17AmmoPickup, // 8
	C20AmmoPickup, //9
	C10HealthPickup, //10
	C20HealthPickup, //11
	C10AmmoPickupStyle2, //12
	C17AmmoPickupStyle2, //13
	C10ExplosiveBarrel,  //14
	C16ExplosiveBarrelType2,  //15
	C18SpiderBot,  //16
	C18_1SpiderBot, //17
	C16SpiderBot, //18
	C18aSpiderBot, //19
	C16_3SpiderBot, //20
	C10SpiderBot, //21
	C10Ragdoll, //22
	C10Pickup_Shotgun, //23
}
