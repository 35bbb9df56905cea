/*
 * Builds a GameObjectProxyGroup from enemies and passes if it equals one parsed from desiredResult
 * with type hints.
 */
using UnityEngine;
using LitJson;

public class TestSerializeEnemyGroupProxy : MonoBehaviour {
	public GameObject[] enemies;
	[TextArea(3, 25)]
	public string desiredResult;

	void Start () {
		var proxy = new GameObjectProxyGroup (enemies);
		var desired = JsonMapper.ToObject<GameObjectProxyGroup> (desiredResult, JsonOptions.UseTypeHinting); // object from string
		IntegrationTestEx.PassIfEqual (desired, proxy);
	}
}
