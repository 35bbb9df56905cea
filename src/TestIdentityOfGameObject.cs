/*
 * Passes when GameObjectIdentifier classifies target as the RecognizedType set in the inspector.
 */
using UnityEngine;
using LitJson;

public class TestIdentityOfGameObject : MonoBehaviour {
	public GameObject target;
	public RecognizedType expectedType;

	void Start () {
		var identifier = new GameObjectIdentifier ();
		var actualType = identifier.Identify (target);
		IntegrationTestEx.PassIfEqual (expectedType, actualType);
	}

}
