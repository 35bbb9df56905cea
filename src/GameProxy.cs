/*
 * Holds game-wide export data (app identity, version fields, a timestamp, the title asset, a
 * prefab group and one proxy per level) and gathers references from those parts.
 * GetAllAssetReferences walks the levels, then adds the title and the prefab group's references.
 * GetPrefabReferences merges each level's prefab references into one set. PathToLevel maps a level
 * number to a scene path, based on which folder exists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;

public class GameProxy
{
    public GameObjectProxyGroup prefabs;
    public LevelProxy[] levels;
    public string bundleIdentifier;
    public string productName;
    public string companyName;
    public string version;
    public int bundleVersionCode;
    public DateTime timeStamp;
    /// <summary>
    /// Stays "unknown" until something assigns it.
    /// </summary>
    public string exporterVersion = "unknown";
    public AssetReference title;

    private static void LoadLevel(int levelNumber)
    {
    }

    private static string PathToLevel(int levelNumber)
    {
        // Returned as-is when neither folder exists.
        var pathToLevel = string.Empty;
        // Checked first, so when both folders exist this path wins; level 3 gives
        // Assets/_FPSProject/Scenes/Gameplay/Level3.unity. Relative paths resolve against the
        // process's working directory.
        if (Directory.Exists("Assets/_FPSProject/Scenes/Gameplay"))
        {
            pathToLevel = string.Format("Assets/_FPSProject/Scenes/Gameplay/Level{0}.unity", levelNumber);
        }
        else if (Directory.Exists("Assets/_Scenes"))
        {
            pathToLevel = string.Format("Assets/_Scenes/Level{0}.unity", levelNumber);
        }

        return pathToLevel;
    }

    public void CollectData(string outputPath) { }

    private void CollectPrefabData() { }

    private void CollectBuildSettingsData() { }

    private void CollectMenuSceneData(string outputPath) { }

    public void AddDataToScenes(string sourcePath) { }

    private PlacedInSceneResults AddDataToPrefabs()
    {
        return null;
    }

    private void AddDataToBuildSettings() { }

    private void AddDataToMenuScene(string sourcePath) { }

    public virtual AssetReference[] GetAllAssetReferences()
    {
        // A list keeps duplicates, so an asset used by two levels appears twice.
        List<AssetReference> assetReferences = new List<AssetReference>();
        // levels must not be null; an empty array leaves only the title and prefab references.
        var count = levels.Length;
        for (var i = 0; i < count; i++)
        {
            var levelProxy = levels[i];
            assetReferences.AddRange(levelProxy.GetAllAssetReferences());
        }
        
        // The title is placed after all level references and before the prefab group's.
        assetReferences.Add(title);
        assetReferences.AddRange(prefabs.GetAllAssetReferences());
        return assetReferences.ToArray();
    }

    private HashSet<string> GetPrefabReferences()
    {
        // A set collapses duplicates: levels yielding {a, b} and {b} give {a, b}.
        var references = new HashSet<string>();
        var count = levels.Length;
        for (var i = 0; i < count; i++)
        {
            var levelProxy = levels[i];
            references.UnionWith(levelProxy.GetPrefabReferences());
        }

        return references;
    }
}
