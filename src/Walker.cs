/*
 * Drives a walker that starts with random walk and death variants and begins dying either when its
 * lifetime runs out or when an attack limb touches it. After death starts, the Die bool is cleared
 * once the Animator begins moving into Dying. The object is destroyed when Dying hands over to
 * Dead.
 */
using UnityEngine;

public class Walker : MonoBehaviour {

	public GameObject impactVFX;
	public float lifeTime = 5f;
	
	private bool shouldDie;
	private Animator animController;
	
	private void Start()
	{
		animController = GetComponent<Animator>();
		
		// Random.Range with int arguments excludes the upper bound, so each value is a whole
		// number from 0 to 5.
		animController.SetFloat("Walk1", (float)Random.Range(0, 6));
		animController.SetFloat("Walk2", (float)Random.Range(0, 6));
		animController.SetFloat("Death", (float)Random.Range(0, 6));
	}
	
	//Update is called once per frame
	void Update ()
	{
		//update timer
		lifeTime -= Time.deltaTime;
		
		// Once shouldDie is true the timer no longer matters; only the Animator state is watched.
		if (shouldDie == false)
		{
			//start dying
			if (lifeTime <= 0f)
			{
				shouldDie = true;
				
				animController.SetBool("Die", true);
			}
		}
		else
		{
			AnimatorStateInfo currentState = animController.GetCurrentAnimatorStateInfo(0);
			AnimatorStateInfo nextState = animController.GetNextAnimatorStateInfo(0);
			
			//death anim reset
			if (nextState.IsName("Base Layer.Dying") && animController.GetBool("Die"))
			{
				// Die is cleared as soon as a transition into Dying has begun, so the bool stays
				// raised only until the Animator has used it.
				animController.SetBool("Die", false);
			}
			//if finished dying animation, destroy object
			if (currentState.IsName("Base Layer.Dying") && nextState.IsName("Base Layer.Dead"))
			{
				// Destruction waits until the Animator is transitioning from Dying to Dead, so the
				// dying clip plays before the object is removed.
				Destroy(this.transform.gameObject);
			}
		}
	}
	
	private void OnCollisionEnter(Collision collision)
	{
		ExamineCollision(collision);
	}
	
	private void OnCollisionStay(Collision collision)
	{
		ExamineCollision(collision);
	}
	
	private void ExamineCollision(Collision collision)
	{
		// Each contact with an AttackLimb collider counts, so one collision with several limb
		// contacts repeats the steps below and spawns one effect per contact.
		foreach (ContactPoint point in collision.contacts)
		{
			AttackLimb limb = point.otherCollider.GetComponent<AttackLimb>();
			if (limb)
			{
				limb.Enable(false);

				Debug.DrawRay(point.point, point.normal, Color.red, 1f);
				
				animController.SetBool("Die", true);
				shouldDie = true;
				
				if (impactVFX)
				{
					Instantiate(impactVFX, new Vector3(point.point.x, point.point.y, point.point.z), Quaternion.identity);
				}
			}
		}
	}
}
