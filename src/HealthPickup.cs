// A health pack: the player's "tap to use" sends PickUpItem, and walking into it picks it up as the
// sibling pickups do; it heals by healthToAdd and is used up.
using UnityEngine;

public class HealthPickup : MonoBehaviour
{
	public float healthToAdd = 25f;

	public Texture2D healthPickupReticle = null;

	public void PickUpItem()
	{
		Locator.Get<FPSPlayer>().HealPlayer(healthToAdd);
		Destroy(gameObject);
	}

	private void OnCollisionEnter(Collision collision)
	{
		if (collision.transform == Locator.Get<FPSPlayer>().transform)
		{
			PickUpItem();
		}
	}
}
