using UnityEngine;

/// <summary>
/// This class accesses the special build object for iOS only.
/// </summary>
[ExecuteInEditMode]
public class IOSAppSettings : ScriptableObject
{
	private static IOSAppSettings instance;	

	public string iOSStoreID = "Insert number here";

	public static IOSAppSettings Instance
	{
		get
		{
			if(instance == null)
			{
				instance = ScriptableObjectModifier.GetResourceInstance<IOSAppSettings>("_FPSProject/Scripts/iOS", "Resources", "iOSAppSettings", "asset");
			}
			return instance;
		}
	}
}
