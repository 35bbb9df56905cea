/*
 * On the player. dampOrg eases toward 1 while the walker moves on the ground and toward 0 otherwise;
 * GunSway scales the gun bob by it.
 */
using UnityEngine;

public class HorizontalBob : MonoBehaviour
{
	[HideInInspector]
	public float dampOrg;

	private FPSRigidBodyWalker m_Walker;

	private void Start()
	{
		m_Walker = GetComponent<FPSRigidBodyWalker>();
	}

	private void Update()
	{
		float target = m_Walker.grounded && (m_Walker.inputX != 0f || m_Walker.inputY != 0f) ? 1f : 0f;
		dampOrg = Mathf.MoveTowards(dampOrg, target, Time.deltaTime * 4f);
	}
}
