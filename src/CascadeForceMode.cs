/*
 * Forces every ad slot onto one network by halting the startup configuration download and then
 * loading generated configuration that names only the chosen source.
 */
using UnityEngine;

public class CascadeForceMode : MonoBehaviour {
	public static CascadeForceMode instance;

	void Awake(){
		 DestroyObject(this.gameObject);
	}

	public void SetAdSource(string adSource){

		LoadMonetizationSettings loadMonetization = FindObjectOfType(typeof(LoadMonetizationSettings)) as LoadMonetizationSettings;
		// Stopping the loader first keeps its pending download from later replacing the forced
		// configuration.
		if (null != loadMonetization) {
			loadMonetization.stopAll ();
			loadMonetization.gameObject.SetActive (false);
		}

		string strOverrdeJson = AdCentralUtility.OverrideJsonForOneAdSource (adSource);
		AdCentral.LoadJsonAdSlots (AdCentral.JsonSource.Override, strOverrdeJson);
	}
}
