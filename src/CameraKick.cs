/*
 * On the main camera. LateUpdate keeps the camera's parent (the look rig) at the player with the
 * offset it had at Start; Respawn puts it back on the player at once and clears the camera's own
 * kick rotation. PlayerWeapons hands it the current gun.
 */
using UnityEngine;

public class CameraKick : MonoBehaviour
{
	public GameObject playerObj;

	[HideInInspector]
	public GameObject gun;

	private Transform m_Rig;
	private Vector3 m_Offset;

	private void Awake()
	{
		Locator.Add(this, true);
	}

	private void Start()
	{
		m_Rig = transform.parent;
		m_Offset = m_Rig.position - playerObj.transform.position;
	}

	private void LateUpdate()
	{
		m_Rig.position = playerObj.transform.position + m_Offset;
	}

	public void Respawn()
	{
		m_Rig.position = playerObj.transform.position + m_Offset;
		transform.localRotation = Quaternion.identity;
	}
}
