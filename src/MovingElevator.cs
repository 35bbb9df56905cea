/*
 * Shuttles the object vertically between its starting height and pointB's height, stepping once
 * per frame.
 */
using UnityEngine;
using System.Collections;

public class MovingElevator : MonoBehaviour {
	public Transform pointB;
	private Vector3 pointA;
	public float speed=1.0f;
	private float direction=1.0f;
	IEnumerator Start (){
		pointA=transform.position;
		while ( true ){
			if ( transform.position.y>pointA.y ){
				direction=-1;
			}else if ( transform.position.y<pointB.position.y ){
				direction=1;
			}
			// Speed is distance per frame at 60 fps; at 30 fps each step doubles.
			var delta = Time.deltaTime*60;
			transform.Translate ( 0,direction*speed*delta,0 );
		yield return 0;
		}
	}
}
