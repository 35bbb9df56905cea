// A health pack: the player's "tap to use" sends PickUpItem, which heals by healthToAdd and uses it up.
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
}
