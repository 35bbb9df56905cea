/*
 * A dead body that leaves its gun pickup, when it has one, and is removed after bodyStayTime.
 */
using UnityEngine;

public class RemoveBody : MonoBehaviour
{
	public float bodyStayTime;
	public GameObject GunPickup;

	void Start()
	{
		if (GunPickup)
			Instantiate(GunPickup, transform.position, transform.rotation);
		Destroy(gameObject, bodyStayTime);
	}
}
