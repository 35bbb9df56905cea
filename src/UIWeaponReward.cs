using UnityEngine;

/// <summary>
/// This class handles the sprites of the weapon.
/// </summary>
[System.Serializable]
public struct UIWeaponReward {
	[SerializeField]
	private PlayerWeaponSettings settings;
	[SerializeField]
	private Element[] element;

	public void SetWeaponsID(WeaponID[] ids){
		for (int i = 0; i < ids.Length; i++) {
			if(i >= element.Length)
				return;

			element[i].id = ids[i];
		}
	}

    /// <summary>
    /// This method handles the level of the weapon.
    /// </summary>
    /// <param name="level">Weapon's level</param>
	public Sprite GetSprite(int level){
		return GetElement(level).GetSprite();
    }

	public Element GetElement(int level){
		WeaponID id = settings.Unlockables[level];
        // Loops throug the weapon element array based on the weapon's unlocked index
		for(int i = 0; i < element.Length; i++){
			if(element[i].id == id)
				return element[i];
		}
		return new Element();
	}

	/// <summary>
    /// This class handles the Weapon's ID, locked sprite, and unlocked sprite. 
    /// </summary>
	[System.Serializable]
	public struct Element {
		public WeaponID id;
		public Sprite sprUnlock;
		public Sprite sprLock;

		/// <summary>
        /// Gets sprite if weapon is unlocked or not..
        /// </summary>
		public Sprite GetSprite(){
			bool unlocked = Data.WeaponUnlocked(id);
			return unlocked ? sprUnlock : sprLock;
        }
	}
}
