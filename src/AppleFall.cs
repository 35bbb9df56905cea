/*
 * Holds an object in place until it is shot or bumped. It then turns gravity on so the object
 * drops, and plays its sound once at a random pitch scaled by Time.timeScale.
 */
using UnityEngine;

public class AppleFall : MonoBehaviour {

private Transform myTransform;

void Start()
{
	myTransform = transform;
}

public void ApplyDamage(float damage)
	{
	
		// The gravity flag doubles as a once-only marker, so later hits or bumps do nothing.
		if(!myTransform.GetComponent<Rigidbody>().useGravity)
		{
			// At normal time scale the pitch falls between 0.75 and 1.0, and it drops in slow
			// motion.
			gameObject.GetComponent<AudioSource>().pitch = Random.Range(0.75f *Time.timeScale, 1.0f * Time.timeScale);
			gameObject.GetComponent<AudioSource>().Play();
			myTransform.GetComponent<Rigidbody>().useGravity = true; // apple falls off
		}
	}

			public void OnCollisionEnter()
	{
					if(!myTransform.GetComponent<Rigidbody>().useGravity)
					{
					gameObject.GetComponent<AudioSource>().pitch = Random.Range(0.75f *Time.timeScale, 1.0f * Time.timeScale);
					gameObject.GetComponent<AudioSource>().Play();
					myTransform.GetComponent<Rigidbody>().useGravity = true; // apple falls off
				}
		
	}

}
