using UnityEngine;

/// <summary>
/// Simple Monobehaviour script that disables iOS specific GameObject's.
/// </summary>
public class iOSGameObjectEnabler : MonoBehaviour {
	
	void OnEnable()
	{
		#if !UNITY_IOS
		this.gameObject.SetActive(false);
		#endif
	}
}
