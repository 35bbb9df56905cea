/*
 * Classifies a game object, or a proxy of one, by its ordered list of component type names. The
 * first constructed instance fills a static table with one expected name chain per RecognizedType
 * value. Identify then walks the enum and returns the first value whose chain matches the given
 * names exactly.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// Each instance shares the same static table, so creating further instances costs only a null
/// check.
/// </summary>
public class GameObjectIdentifier {
    

    /// <summary>
    /// Indexed by the integer value of a RecognizedType; each entry is the exact ordered
    /// component-name chain for that type.
    /// </summary>
    private static string[][] RecognizedTypes;


    public GameObjectIdentifier() {
        if(RecognizedTypes == null) {
            // The enum must have at least 24 members so that indexes 0 to 23 below fit; any extra
            // slots stay null.
            int n = System.Enum.GetValues(typeof(RecognizedType)).Length;
            RecognizedTypes = new string[n][];

            // 0 - None (Unrecognized)
            RecognizedTypes[0] = new string[]{};
            // 1 - C17 Player
            RecognizedTypes[1] = new string[]{"Transform", "CharacterController", "AI", "CharacterDamage", "NPCAttack", "AudioSource"};
            // 2 - C17 Enemy
            RecognizedTypes[2] = new string[]{"Transform", "AI.NavMeshAgent", "BoxCollider", "Enemy", "EnemyStateMachine", "EnemyWeapon", "Stats", "AudioSource", "Rigidbody"};
            // 3 - C18 Enemy /\ c18 Enemy 1
            RecognizedTypes[3] = new string[]{"Transform", "NavMeshAgent", "BoxCollider", "Enemy", "EnemyStateMachine", "EnemyWeapon", "Stats", "AudioSource", "Rigidbody"};
            // 4 - c17 Weapon Pickup
            RecognizedTypes[4] = new string[]{"Transform", "BoxCollider", "WeaponPickup", "Rigidbody"};
            // 5 - C18 WeaponPickup
            RecognizedTypes[5] = new string[]{"Transform", "BoxCollider", "Rigidbody","WeaponPickupC17"};
            // 6 - C18 WeaponPickup with spin
            RecognizedTypes[6] = new string[]{"Transform", "BoxCollider", "Rigidbody","WeaponPickupC17","Spin"};
            // 7 - C17 AmmoPickup
            RecognizedTypes[7] = new string[]{"Transform", "BoxCollider", "AmmoPickup", "Rigidbody", "MeshFilter","MeshRenderer"};
            // 8 - C18 AmmoPickup \/ c20 AmmoPickup
            RecognizedTypes[8] = new string[]{"Transform", "BoxCollider", "Rigidbody", "AmmoPickupC17", "MeshFilter", "MeshRenderer"};
            // 9 - C18 AmmoPickup from hitscan
            RecognizedTypes[9] = new string[]{"Transform", "BoxCollider", "Rigidbody", "AmmoPickupC17"};
            // 10  - c17 Health Pickup
            RecognizedTypes[10] = new string[]{"Transform", "MeshFilter", "MeshRenderer", "HealthPickup", "Rigidbody", "BoxCollider"};
            // 11 - C18 Health Pickup
            RecognizedTypes[11] = new string[]{"Transform", "HealthPickup", "Rigidbody", "BoxCollider"};
            // 12 - c17 NOT USED AmmoPickup
            RecognizedTypes[12] = new string[]{"Transform", "BoxCollider", "AmmoPickup", "Rigidbody"};
            // 13 - C18 NOT USED AmmoPickup
            RecognizedTypes[13] = new string[]{"Transform", "BoxCollider", "Rigidbody", "AmmoPickupC17"};
            // 14 - c17 Explosive Object
            RecognizedTypes[14] = new string[]{"Transform", "MeshFilter", "MeshRenderer", "MeshCollider", "Rigidbody", "AudioSource", "ExplosiveObject"};
            // 15 - C18 Explosive Object
            RecognizedTypes[15] = new string[]{"Transform", "MeshFilter", "MeshRenderer", "MeshCollider", "Rigidbody", "AudioSource", "ExplosiveObject", "Stats"};
            // 16 - c17 Spider Bot
            RecognizedTypes[16] = new string[]{"Transform", "Animator", "Rigidbody", "BoxCollider", "NavMeshAgent", "SpiderbotController", "ExplosiveObject", "Stats", "AudioSource"};
            // 17 - c18 Spider Bot
            RecognizedTypes[17] = new string[]{"Transform", "Animator", "Rigidbody", "BoxCollider", "AI.NavMeshAgent", "SpiderbotController", "ExplosiveObject", "Stats", "AudioSource"};
            // 18 - C18 Enemy2 /\ c18_1 Enemy
            RecognizedTypes[18] = new string[]{"Transform", "NavMeshAgent", "BoxCollider", "ExplosiveObject", "Enemy", "EnemyStateMachine", "Stats", "AudioSource", "Rigidbody"};
            // 19 - C18 Enemy2 with AI.NavMeshAgent
            RecognizedTypes[19] = new string[]{"Transform", "AI.NavMeshAgent", "BoxCollider", "ExplosiveObject", "Enemy", "EnemyStateMachine", "Stats", "AudioSource", "Rigidbody"};
            // 20 - C18 Enemy3 without Rigidbody
            RecognizedTypes[20] = new string[]{"Transform", "NavMeshAgent", "BoxCollider", "ExplosiveObject", "Enemy", "EnemyStateMachine", "Stats", "AudioSource"};
            // 21 - C18 Player
            RecognizedTypes[21] = new string[]{"Transform", "AudioSource", "ExplosiveObject", "CharacterController", "AI"};
            // 22 - C18 Body
            RecognizedTypes[22] = new string[]{"Transform", "RemoveBody"};
            // 23 - C18 Weapon Pickup
            RecognizedTypes[23] = new string[]{"Transform", "BoxCollider", "WeaponPickup", "RigidBody"};
        }
    }

    /// <summary>
    /// The match needs the same names in the same order and of the same length, so a pickup listing
    /// Rigidbody before BoxCollider fails against entries 8 and 9. Entries 9 and 13 hold the same
    /// chain, and Enum.GetValues yields members in value order, so such a chain returns the member
    /// with value 9 and never 13. An empty name array matches entry 0.
    /// </summary>
    public RecognizedType Identify(string[] componentNames) {

        // Be verbose
        string c = string.Empty;
        // Joins the names with spaces for the log, leaving a trailing space.
        foreach(string s in componentNames) {
            c = c + s + " ";
        }
        // The color and bold tags are Unity rich text, shown styled in the Editor console.
        UnityEngine.Debug.LogFormat("<color=blue><b>Component Chain: {0} </b></color> ", c);

        // Check if the gameobject is recognized
        foreach(RecognizedType e in System.Enum.GetValues(typeof(RecognizedType))) {
            // This assumes every enum value is a valid table index with a filled entry; a value of
            // 24 or more, or one left null, makes this lookup or SequenceEqual throw.
            int index = (int) e;
            string[] chain = RecognizedTypes[index];
            if(Enumerable.SequenceEqual(chain, componentNames)) {
                return (RecognizedType) index;
            }
        }
        // otherwise it is not recognized
        return RecognizedType.Unrecognized;
    }

    /// <summary>
    /// GetComponentNames trims a leading "UnityEngine." from each type name, so
    /// UnityEngine.AI.NavMeshAgent arrives as "AI.NavMeshAgent"; this is why the table holds chains
    /// with both "NavMeshAgent" and "AI.NavMeshAgent".
    /// </summary>
    public RecognizedType Identify(GameObject go) {
        return Identify(go.GetComponentNames());
    }

    /// <summary>
    /// The same matching runs on the names the proxy reports.
    /// </summary>
    public RecognizedType Identify(GameObjectProxy gop) {
        return Identify(gop.GetComponentNames());
    }
}
