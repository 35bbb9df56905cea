/*
 * Copies the assigned player Rigidbody's velocity and speed into serialized fields each frame, so
 * player must be set before Update runs.
 */
using UnityEngine;

public class GetVelocity : MonoBehaviour
{
	[SerializeField] private Vector3 velocity;
	[SerializeField] private float linearVelocity;
	public Rigidbody player;

    void Start() {}

	void Update () {
	
		velocity = player.velocity;
		linearVelocity = velocity.magnitude;

	}	
}
