/*
 * On inspector validation, lists target's component names one per line and asks
 * GameObjectIdentifier to classify the object from those names.
 */
using UnityEngine;
using System.Linq;

public class ShowIdentityOfGameObject : MonoBehaviour {
	public GameObject target;

	[ReadOnly] // a custom Attribute defined elsewhere in this project
	public RecognizedType type;

	[TextArea(2, 15)]
	public string components; 

	void OnValidate() {
		string[] componentNames = target.GetComponentNames ();
		components = string.Join ("\n", componentNames);

		GameObjectIdentifier identifier = new GameObjectIdentifier ();
		type = identifier.Identify (componentNames);
	}
}
