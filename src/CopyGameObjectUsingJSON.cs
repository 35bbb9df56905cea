/*
 * On start, turns subject into a GameObjectProxy, writes it to JSON with type hints and reads it
 * back. It then applies the result to target and reports whether target matches subject in detail.
 */
using UnityEngine;
using LitJson;

public class CopyGameObjectUsingJSON : MonoBehaviour {
	public GameObject target;
	public GameObject subject;

	void Start () {
		GameObjectProxy gameObjectProxy = new GameObjectProxy (subject);
		string json = JsonMapper.ToJson (gameObjectProxy, JsonOptions.UseTypeHinting);

		// deserialize GameObjectProxy instance 
		GameObjectProxy recovered = JsonMapper.ToObject<GameObjectProxy> (json, JsonOptions.UseTypeHinting);

		target.Set (recovered);

		IntegrationTestEx.ReportIfPasses(subject, target, target.Matches (subject, true));
	}

}
