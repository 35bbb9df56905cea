/*
 * Flickers a muzzle flash by re-rolling its scale and z rotation every frame, and holds still
 * while the game is paused.
 */
using UnityEngine;

public class MuzzleFX : MonoBehaviour {

	public float scaleParam = 0.5f;
	public Vector3 scaleVector = Vector3.one;
	public float rotationSpeed = 0.5f;

	public void Update()
	{
		if(Time.timeScale == 0) // exclude pause
			return;
		
		// With scaleParam 0.5, the factor on scaleVector falls between 0.5 and 1.5.
		transform.localScale = scaleVector * Random.Range(scaleParam, scaleParam * 3);
		
		Vector3 eulerAngles = transform.localEulerAngles;
		
		eulerAngles.z = Random.Range(0.0f, 90 * rotationSpeed);
		
		transform.localEulerAngles = eulerAngles;
	}
}
