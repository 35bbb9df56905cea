using UnityEngine;

public class ThirdPersonCamera : MonoBehaviour {
	
	private Transform pos;
	public float smooth = 3f;
	
	private void Start()
	{
		pos = GameObject.Find("CamPos").transform;
	}
	
	//Camera position and orientation are interpolated to the marker's ones
	
	private void FixedUpdate () 
	{
			transform.position = Vector3.Lerp (transform.position, pos.position, Time.deltaTime * smooth);
			transform.forward = Vector3.Lerp (transform.forward, pos.forward, Time.deltaTime * smooth);
	}
}
