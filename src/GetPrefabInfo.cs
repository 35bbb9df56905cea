/*
 * On start, collects prefab details for subject and passes if they equal the details set in the
 * inspector.
 */
using UnityEngine;

public class GetPrefabInfo : MonoBehaviour {
	public GameObject subject;
	public PrefabDetails expectedDetails;

	void Start () {
		PrefabDetails actualDetails = new PrefabDetails ();
		actualDetails.SetDetailsForPrefabOfObject (subject);
		IntegrationTestEx.PassIfEqual (expectedDetails, actualDetails);

	}
}
