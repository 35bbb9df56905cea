using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif
/// <summary>
/// This class handles the accessibility of the special building for iOS only.
/// </summary>
public static class ScriptableObjectModifier
{
	/// <summary>
	/// Gets the instance for the resource.
	/// </summary>
	public static T GetResourceInstance<T>(string settingsPathExceptFinalFolder, string settingsFinalFolder, string resourceName, string extension) where T : ScriptableObject 
	{
		T hiddenInstance = Resources.Load(resourceName) as T;
		
		if(hiddenInstance == null)
		{
			hiddenInstance = ScriptableObject.CreateInstance<T>();
		}
		
		return hiddenInstance;
	}
}
