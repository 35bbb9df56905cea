/*
 * Shuttles the object back and forth between pointA's and pointB's world z.
 */
using UnityEngine;
using System.Collections;

public class MovingPlatform : MonoBehaviour {
	public Transform pointB;
	public Transform pointA;
	public float speed=1.0f;
	private float direction=1.0f;

	IEnumerator Start (){
		while ( true ){
			if ( transform.position.z<pointA.position.z ){
				direction=1;
			}else if ( transform.position.z>pointB.position.z ){
				direction=-1;
			}
			var delta = Time.deltaTime*60;
			// Steps in local space, with x moving opposite to z, while the bounds compare world z.
			transform.Translate ( direction*-speed*delta,0,direction*speed*delta );
			yield return 0;
		}
	}
}
