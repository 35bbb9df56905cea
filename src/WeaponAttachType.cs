using UnityEngine;

public enum WeaponAttachType {

    None, // 0 for not applicable
    Clip, //1
    Scope, //2
    Muzzle, //3
    Other,
}
