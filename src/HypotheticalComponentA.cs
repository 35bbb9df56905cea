/*
 * Declares empty Start and Update methods and holds no fields.
 */
using UnityEngine;

//
// This class doesn't actually do anything. It's just to test how general
// purpose this approach is turning out to be. 
//
public class HypotheticalComponentA : MonoBehaviour {
	void Start () {	
	}

	void Update () {	
	}
}
