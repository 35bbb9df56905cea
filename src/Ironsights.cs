/*
 * Places the active gun: each frame its local position eases toward the sway offsets (side, raise)
 * that GunSway writes, lowered by switchMove while PlayerWeapons swaps weapons. Holds the zoom mode
 * FPSPlayer reads and the reloading state the weapon keeps.
 */
using UnityEngine;

public class Ironsights : MonoBehaviour
{
	public enum zoomType
	{
		both,
		hold,
		toggle
	}

	public zoomType zoomMode = zoomType.both;

	[HideInInspector]
	public bool reloading;

	[HideInInspector]
	public float side, raise, switchMove;

	[HideInInspector]
	public Transform gun;

	[HideInInspector]
	public GameObject gunObj;

	[HideInInspector]
	public Weapon weapon;

	private void Update()
	{
		if (!gun)
		{
			return;
		}
		gun.localPosition = Vector3.Lerp(gun.localPosition, new Vector3(side, raise + switchMove, 0f), Time.deltaTime * 10f);
	}
}
