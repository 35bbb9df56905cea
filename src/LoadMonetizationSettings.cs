/*
 * Downloads the ad-slot configuration once at startup and applies it. It caches the text on the
 * device only if it loaded, then removes itself.
 */
using UnityEngine;
using System.IO;
using System.Collections;

public class LoadMonetizationSettings : MonoBehaviour {
	private IEnumerator Start(){
		DontDestroyOnLoad (this);

		WWW downloadedJson = new WWW(AdCentral.AdSettingsUrl);
		yield return downloadedJson;
		// A download that fails to load leaves the existing cached file untouched.
		if(AdCentral.LoadJsonAdSlots(AdCentral.JsonSource.Downloaded, downloadedJson.text)){
			string persistentConfigPath = AdCentral.PersistentAdSettingsPath;
			File.WriteAllText(persistentConfigPath, downloadedJson.text);
		}

		DestroyObject (this.gameObject);
	}

	public void stopAll(){
		StopAllCoroutines ();
	}
}
