/*
 * Passes when the proxy's component names equal expectedComponentNames in the same order;
 * otherwise it fails with both lists joined by commas.
 */
using UnityEngine;
using System.Linq;
using System;
using NUnit;
using NUnit.Framework;


public class TestGetComponentNames : MonoBehaviour {
	public string[] expectedComponentNames;
	public GameObject subject;


	void Start () {
		GameObjectProxy proxy = new GameObjectProxy (subject);
		string[] actualComponentNames = proxy.GetComponentNames ();
		// SequenceEqual is order-sensitive: {"Transform","Rigidbody"} does not equal
		// {"Rigidbody","Transform"}.
		bool result = actualComponentNames.SequenceEqual(expectedComponentNames);

		if(result){
			IntegrationTest.Pass(this.gameObject);
		} else {
		string message = String.Format("Expected: '{0}'\nReceived: '{1}'", 
				string.Join(", ", expectedComponentNames), string.Join(", ", actualComponentNames));
			IntegrationTest.Fail(this.gameObject, message);
		}
	}
}
