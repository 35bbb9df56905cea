/*
 * Holds the prefabs used for ad diagnostics in a ScriptableObject that is loaded on first access
 * through AdNetworkSettingsHelper and then cached in a static field.
 */
using UnityEngine;

// This exists as a convenient way to change some default settings for AdCentralDiagnostics.

public class AdDebuggingSettings : ScriptableObject {
    public GameObject diagnosticCanvasPrefab;
    public GameObject diagnosticLinePrefab;
    public GameObject diagnosticTextOutputLinePrefab;

    private static AdDebuggingSettings instance;
    public static AdDebuggingSettings Instance
    {
        get
        {
            if (instance == null)
            {
                // If no resource with this name loads, the helper returns a new in-memory
                // instance, so all three prefab fields are then null.
                instance = AdNetworkSettingsHelper.GetResourceInstance<AdDebuggingSettings>("_FPSProject/Scripts/Advertisements", "Resources", "AdDebuggingSettings", "asset");
            }

            return instance;
        }
    }
}
