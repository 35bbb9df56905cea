/*
 * Spins its transform around the up axis at speed degrees per second.
 */
using UnityEngine;

public class Spin : MonoBehaviour
{
	public float speed;

	void Update()
	{
		transform.Rotate(new Vector3(0f, speed * Time.deltaTime, 0f));
	}
}
