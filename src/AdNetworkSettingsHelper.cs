/*
 * Loads a ScriptableObject of type T from Resources by name, or builds an empty instance when none
 * loads.
 */
using UnityEngine;

public static class AdNetworkSettingsHelper{
    //loads de corresponding ads settings file
    public static T GetResourceInstance<T>(string settingsPathExceptFinalFolder, string settingsFinalFolder, string resourceName, string extension) where T : ScriptableObject
    {
        // The as cast yields null both when nothing is found and when the asset found is of
        // another type.
        T adSettings = Resources.Load(resourceName) as T;
        if (adSettings == null)
        {
            //resource not found so it'll be created anew
            adSettings = ScriptableObject.CreateInstance<T>();
        }
        return adSettings;
    }
}
