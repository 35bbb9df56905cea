/*
 * On each inspector validation, clears refresh and rewrites result as pretty-printed, type-hinted
 * JSON of all enemies. Ticking refresh therefore forces a rebuild and then unticks itself.
 */
using UnityEngine;
using LitJson;

public class ShowEnemyHordeAsJson : MonoBehaviour {
	public GameObject[] enemies;
	public bool refresh;

	[TextArea(3, 45)]
	public string result;

	public void OnValidate(){

		refresh = false;

		var proxy = new GameObjectProxyGroup (enemies);
		result = JsonMapper.ToJson (proxy, 
			                             JsonOptions.UseTypeHinting | JsonOptions.PrettyPrint);
	}

}
