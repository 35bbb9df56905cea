/*
 * Upgrades a GameObjectProxy saved in an older prefab layout to the layout of the prefab it is
 * pasted onto, choosing the converter by the two layouts GameObjectIdentifier recognizes. The
 * C18 to C18_1 steps are the NavMeshAgent moving to UnityEngine.AI ("NavMeshAgent" to
 * "AI.NavMeshAgent").
 */
using UnityEngine;

public static class Converter
{
	public static GameObjectProxy UpdateIfNeeded(GameObjectProxy proxy, GameObject prefab)
	{
		GameObjectIdentifier identifier = new GameObjectIdentifier();
		RecognizedType from = identifier.Identify(proxy);
		RecognizedType to = identifier.Identify(prefab);

		if (from == RecognizedType.C17WeaponPickup && to == RecognizedType.C18WeaponPickup)
			return C17toC18WeaponPickup.ConvertC17ToC18WeaponPickup(proxy, new GameObjectProxy(prefab));
		if (from == RecognizedType.C17AmmoPickup && to == RecognizedType.C20AmmoPickup)
			return C17toC20AmmoPickup.ConvertC17ToC20AmmoPickup(proxy, new GameObjectProxy(prefab));
		if (from == RecognizedType.C16Enemy && to == RecognizedType.C18Enemy)
			return C18toC18_1Enemy.ConvertC18ToC18_1Enemy(proxy, new GameObjectProxy(prefab));
		if (from == RecognizedType.C18SpiderBot && to == RecognizedType.C18_1SpiderBot)
			return C18toC18_1SpiderBot.ConvertC18toC18_1SpiderBot(proxy, new GameObjectProxy(prefab));

		return null;
	}
}
