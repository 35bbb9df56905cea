/*
 * Saves and restores the placeable contents of one level. CollectData scans the loaded scene for
 * enemies, pickups, explosive props, ragdolls and the player, and snapshots each set as a
 * GameObjectProxyGroup. AddDataToScene deletes the scene's tagged enemies, places each stored
 * group back under a named group, moves the player, and sets up an enemy manager found by name
 * through reflection. Asset and prefab reference queries cover only the enemies group.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelProxy
{
    public int levelNumber;
    
    /// <summary>
    /// The groups stay null until CollectData fills them. AddDataToScene requires enemies and the
    /// three pickup groups to be set, and checks the others for null.
    /// </summary>
    public GameObjectProxyGroup enemies;
    
    public GameObjectProxyGroup healthPickups;
    
    public GameObjectProxyGroup weaponPickups;
    
    public GameObjectProxyGroup ammoPickups;
    
    public GameObjectProxyGroup explosiveBarrels;
    
    public GameObjectProxyGroup spiderBots;
    
    public GameObjectProxyGroup ragdolls;
    
    public GameObjectProxy playerPosition;



    public LevelProxy()
    {

    }
	
	public LevelProxy(int levelNumber)
	{
        this.levelNumber = levelNumber;
	}

    public void CollectData()
    {
        CheckThatLevelIsLoaded();

        // Get Enemy Data
        GameObject[] allEnemies = GameObject.FindGameObjectsWithTag("Enemy");
        enemies = new GameObjectProxyGroup(allEnemies);

        // Get Pickups Data
        healthPickups   = AllItemsOfType<HealthPickup>();
        weaponPickups   = AllItemsOfType<WeaponPickupC17>();
        ammoPickups     = AllItemsOfType<AmmoPickupC17>();

        // Get props (barrels, spiderbots) data
        explosiveBarrels    = AllExplosiveBarrels();
        spiderBots          = AllSpiderBots();

        // Get props (ragdolls) data
        ragdolls            = AllItemsOfType<RemoveBody>();

        // Get Player Position
        playerPosition      = GetPlayerPosition();
        
    }
    
    public void AddDataToScene()
    {
        CheckThatLevelIsLoaded();

        // 1) Remove existing enemies in scene.
        DeleteGameObjects(GameObject.FindGameObjectsWithTag("Enemy"));

        // 2) Add enemies from this proxy to the scene.
        PlacedInSceneResults placedEnemies = enemies.PlaceInScene("Enemies");
        
        healthPickups.PlaceInScene("Health Pickups");
        weaponPickups.PlaceInScene("Weapon Pickups");
        ammoPickups.PlaceInScene("Ammo Pickups");

        // the rest may be null, so check first
        if (explosiveBarrels != null)
            explosiveBarrels.PlaceInScene("Barrels");
        // Spider bots are placed with the same group name as the enemies.
        if (spiderBots != null)
            spiderBots.PlaceInScene("Enemies");
        if (ragdolls != null)
            ragdolls.PlaceInScene("Ragdolls");

        //3) Move player to correct spawn point
        if (playerPosition != null)
            playerPosition.PlaceInScene(null);

        //4) Make enemies start hunting
        Type EnemyManagerType = Type.GetType("EnemyManager");
        if (EnemyManagerType != null)
        {
            object enemyManager = placedEnemies.parent.AddComponent(EnemyManagerType);
            EnemyManagerType.GetMethod("FindCubeManager").Invoke(enemyManager, null);
            EnemyManagerType.GetMethod("FindEnemies").Invoke(enemyManager, null);
            EnemyManagerType.GetMethod("SetEnemies").Invoke(enemyManager, null);
        }
        
    }
    
    void CheckThatLevelIsLoaded()
    {
    }

    public virtual AssetReference[] GetAllAssetReferences()
    {
        // Assume that only enemies have references
        return enemies.GetAllAssetReferences();
    }

    public HashSet<string> GetPrefabReferences()
    {
        return enemies.GetPrefabReferences();
    }

    public void DeleteGameObjects(GameObject[] objects)
    {
        foreach (GameObject o in objects)
        {
            // DestroyImmediate removes each object at once, so the old enemies are gone before the
            // new ones are placed in the same call.
            UnityEngine.Object.DestroyImmediate(o);
        }
    }

    public GameObjectProxyGroup AllItemsOfType<T>() where T : MonoBehaviour
    {
        T[] items = UnityEngine.Object.FindObjectsOfType<T>();
        GameObject[] gameObjects = new GameObject[items.Length];
        for (int i = 0; i < items.Length; i++)
            gameObjects[i] = items[i].gameObject;
        return new GameObjectProxyGroup(gameObjects);
    }

    bool isBarrel(GameObject obj)
    {
        // An object with a CharacterController, a NavMeshAgent or "Spider" in its name counts as a
        // spider bot; everything else is a barrel. Name matching is case-sensitive, so a name
        // containing "spider" stays a barrel.
        bool isABarrel = true;
        if (obj.GetComponent<CharacterController>() != null)
            isABarrel = false;
        if (obj.GetComponent<UnityEngine.AI.NavMeshAgent>() != null)
            isABarrel = false;

        if (obj.name.Contains("Spider"))
            isABarrel = false;

        return isABarrel;
    }

    public GameObjectProxyGroup AllExplosiveBarrels()
    {
        ExplosiveObject[] explosiveObjects = UnityEngine.Object.FindObjectsOfType<ExplosiveObject>();
        List<GameObject> barrels = new List<GameObject>();
        foreach (var explosiveObject in explosiveObjects)
        {
            var gameObject = explosiveObject.gameObject;
            if(isBarrel(gameObject))
                barrels.Add(gameObject);
        }
        return new GameObjectProxyGroup(barrels.ToArray());
    }
    
    public GameObjectProxyGroup AllSpiderBots()
    {
        ExplosiveObject[] explosiveObjects = UnityEngine.Object.FindObjectsOfType<ExplosiveObject>();
        List<GameObject> spiderbots = new List<GameObject>();
        foreach (var explosiveObject in explosiveObjects)
        {
            var gameObject = explosiveObject.gameObject;
            if (!isBarrel(gameObject))
                spiderbots.Add(gameObject);
        }
        return new GameObjectProxyGroup(spiderbots.ToArray());
    }
    
    public GameObjectProxy GetPlayerPosition()
    {

        PlayerWeapons playerModule = UnityEngine.Object.FindObjectOfType<PlayerWeapons>();
        if (playerModule != null)
        {
            // The player root is taken to be the parent of the object holding PlayerWeapons. If
            // that script sits on a root object, the lookup fails and null is returned.
            Transform playerTransform = playerModule.transform.parent;
            if (playerTransform != null)
            {
                return new GameObjectProxy(playerTransform.gameObject);
            }
        }
        
        Debug.LogWarning("Could not find player in scene");
        return null;
    }

}
