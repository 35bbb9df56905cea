/*
 * Breaks once accumulated damage brings hit points to zero: it emits particles, plays a sound,
 * then hides its mesh and collider; Update destroys it after the particles are gone.
 */
using UnityEngine;

public class BreakableObject : MonoBehaviour {
	public float hitPoints=150.0f;
	private ParticleEmitter breakParticles;
	private Transform myTransform;
	private bool broken;

	void  Start (){
		myTransform=transform;
		breakParticles=myTransform.GetComponent<ParticleEmitter>();
	}

	void  Update (){
		// Without a particle emitter, a broken object is hidden but never destroyed.
		if ( broken && breakParticles && breakParticles.particleCount==0 ){
			Destroy (myTransform.gameObject);
		}
	}

	public void  ApplyDamage ( float damage  ){
		hitPoints-=damage;
		if ( hitPoints<=0 && !broken ){
			if ( breakParticles ){
				breakParticles.Emit();
			}
			if ( gameObject.GetComponent<AudioSource>() ){
				gameObject.GetComponent<AudioSource>().pitch=Random.Range(0.95f*Time.timeScale,1.0f*Time.timeScale);
   				gameObject.GetComponent<AudioSource>().Play ();
			}
			myTransform.GetComponent<MeshRenderer>().enabled=false;
			myTransform.GetComponent<BoxCollider>().enabled=false;
			broken=true;
		}
	}
}
