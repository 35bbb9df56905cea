/*
 * On start, builds a GameObjectProxy from testObject and parses desiredResult with type hints into
 * another. It passes only if the two proxies are equal.
 */
using UnityEngine;

public class SerializeGameObject : MonoBehaviour {
	public GameObject testObject;
	// Has to be backed by a string. Unity does not support serializing complex objects.
	[TextArea(3, 15)]
	public string desiredResult;

	private void Start(){
		// create proxy object
		var proxy = new GameObjectProxy (testObject);

		// create object from desired result string 
		var desired = LitJson.JsonMapper.ToObject<GameObjectProxy>(desiredResult, LitJson.JsonOptions.UseTypeHinting);

		IntegrationTestEx.PassIfEqual (desired, proxy);
	}
}
