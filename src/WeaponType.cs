/*
 * Weapon categories with implicit values 0 to 14, None first at 0. Adding a member mid-list
 * renumbers all later ones.
 */
using UnityEngine;

public enum WeaponType
{
    None, //0
    Bullpup, //1
    AssaultRifle, //2
    BattleRifles, //3
    MultipleBarrel, //4
    Pistols, //5
    Revolvers, //6
    SubmachineGuns, //7
    Carbines, //8
    Shotguns, //9
    SniperRifles, //10
    MachineGuns, //11
    RecoillessRifles, //12
    GrenadeLaunchers, //13
    BlowForward, //14
}
