/*
 * Turns its object by the look input of the player's InputControl times sensitivityAmt: yaw freely,
 * pitch kept within 80 degrees. While AimingSnap reports an enemy (isSnapping, currentEnemy) the yaw
 * eases toward that enemy.
 */
using UnityEngine;

public class SmoothMouseLook : MonoBehaviour
{
	public float sensitivity = 4f;

	[HideInInspector]
	public float sensitivityAmt;

	[HideInInspector]
	public GameObject currentEnemy;

	[HideInInspector]
	public bool isSnapping;

	private InputControl m_Input;

	private void Awake()
	{
		sensitivityAmt = sensitivity;
	}

	private void Start()
	{
		m_Input = FindObjectOfType<InputControl>();
	}

	private void Update()
	{
		Vector3 angles = transform.eulerAngles;
		float yaw = angles.y + m_Input.lookX * sensitivityAmt;
		float pitch = Mathf.Clamp(Mathf.DeltaAngle(0f, angles.x) - m_Input.lookY * sensitivityAmt, -80f, 80f);

		if (isSnapping && currentEnemy)
		{
			Vector3 toEnemy = currentEnemy.transform.position - transform.position;
			yaw = Mathf.LerpAngle(yaw, Mathf.Atan2(toEnemy.x, toEnemy.z) * Mathf.Rad2Deg, Time.deltaTime * 5f);
		}

		transform.rotation = Quaternion.Euler(pitch, yaw, 0f);
	}
}
