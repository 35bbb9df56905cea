/*
 * Passes when the compatibility check agrees with shouldBeCompatible, so a case can also assert
 * that pasting must be refused.
 */
using UnityEngine;

public class TestPastingGameObject : MonoBehaviour {
	public GameObject objectToCopy;
	public GameObject objectToPasteOnto;

	public bool shouldBeCompatible;

	void Start () {
	
		GameObjectProxy proxy = new GameObjectProxy (objectToCopy);
		bool result = proxy.CanPasteOntoGameObject (objectToPasteOnto);

		if(result == shouldBeCompatible){
			IntegrationTest.Pass ();
		} else {
			IntegrationTest.Fail ();
		}
	}
}
