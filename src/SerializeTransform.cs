/*
 * On start, compares a TransformProxy of testObject with one parsed from desiredResult without
 * type hints, and passes if they are equal.
 */
using UnityEngine;

public class SerializeTransform : MonoBehaviour {
	public Transform testObject;
	// Has to be backed by a string. Unity does not support serializing complex objects.
	[TextArea(3, 15)]
	public string desiredResult;

	private void Start(){
		var proxy = new TransformProxy (testObject);
		var desired = LitJson.JsonMapper.ToObject<TransformProxy> (desiredResult, LitJson.JsonOptions.None);
		IntegrationTestEx.PassIfEqual (proxy, desired);
	}
}
