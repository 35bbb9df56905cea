/*
 * Converts a proxy of c10enemy into a proxy for c16host through C10toC16Enemy, pastes it onto
 * c16host, and reports whether the host now matches c16expected in detail. The names of all three
 * objects are saved first and restored at the end. c16expected takes the resultant proxy's name so
 * the comparison ignores naming.
 */
using UnityEngine;
using NUnit.Framework;
using LitJson;

// Input:
// - c10enemy is a GameObject with a Monster, Rigidbody, a SphereCollider
// and possibly more components (like Renderers, Materials) we don't care about
//
// - The c16 host is a GameObject with a Transform, an AISample, and an Animator
// The Animator has an ApplicationRootMotion Component and a CharacterController Component
// as its children.
// There is no requirement to have a Rigidbody, or a SphereCollider in this specification.
//
// Expected Outcome
// * c16host has all the values set as noted in the c10 components
// * c16host retains its original name
// 
public class TestConvertingC10EnemyToC16Enemy : MonoBehaviour {
	public GameObject c10enemy;
	public GameObject c16host;
	public GameObject c16expected;

	void Start () {
		// change the names so that we don't have to care about naming
		var originalC10EnemyName = c10enemy.name;
		var originalC16HostName = c16host.name;
		var originalC16ExpectedName = c16expected.name;

		GameObjectProxy c10EnemyProxy = new GameObjectProxy (c10enemy);
		// The host's proxy is taken before the paste, so the conversion sees the host's original
		// components.
		GameObjectProxy c16HostProxy = new GameObjectProxy (c16host);
		GameObjectProxy resultantProxy
		 	= C10toC16Enemy.ConvertC10ToC16Enemy (c10EnemyProxy, c16HostProxy);

		resultantProxy.PasteProxyObjectsIntoComponents (c16host);

		c16expected.name = resultantProxy.name;
		IntegrationTestEx.ReportIfPasses (c16host, c16expected, 
			                             c16host.Matches(c16expected, detailed:true));

		// restore names 
		c10enemy.name = originalC10EnemyName;
		c16host.name = originalC16HostName;
		c16expected.name = originalC16ExpectedName;
	}
}
