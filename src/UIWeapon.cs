using UnityEngine;
using UnityEngine.Analytics;
using System;

/// <summary>
/// Main component for the weapon lineup view. It also accepts a parent for every weapon display object. This is set up so Monobehaviour specific calls can be attached easily.
/// </summary>
[Serializable]
public class UIWeapon : MonoBehaviour, IWeaponAttachment {
    /// <summary>
    /// The weapon's ID.
    /// </summary>
    public WeaponID id;
    
	[SerializeField]
	private bool unlocked;
	
	// Lock graphics (lock icon and lock graphic)
	public SpriteRenderer locked;
	public SpriteRenderer lockedIcon;
	
	// Reference to weapon stats and weapon attachment managers.
	[SerializeField]
	private WeaponStats _stats;
	[SerializeField]
	private WeaponAttachmentManager attachmentManager;
	[SerializeField, HideInInspector]
	private Renderer[] renderer;

	//------------------------------------------------------------------------------------------------------------------------//

	public bool Unlocked 
	{
		get 
		{ 
			return unlocked; 
		}
	}

	public WeaponAttachmentManager AttachmentManager 
	{
		get 
		{ 
			return attachmentManager; 
		}
	}

	public Vector3 localPosition 
	{
		get 
		{
			return transform.localPosition;
		}
		set
		{ 
			transform.localPosition = value; 
		}
	}

	public WeaponStats stats 
	{
		get 
		{ 
			return _stats; 
		}
	}

	public WeaponAttachment[] attachment 
	{
		get 
		{ 
			return attachmentManager.Attachment; 
		}
	}

	/// <summary>
	/// Awake loads and sets the weapons attachment manager.
    /// </summary>
	void Awake()
	{
		Load();
		
		attachmentManager.Set(id);
		attachmentManager.Initialize();
	}

	/// <summary>
    /// This method stores the weapon's unlocked state and updates the lock graphics.
    /// </summary>
    /// <param name="unlocked"></param>
	public void Set(bool unlocked)
	{
		this.unlocked = unlocked;
		Data.WeaponUnlocked(id, unlocked);
		
		ActiveLock();
	}
	
	/// <summary>
    /// This method reads the weapon's unlocked state from the player data.
    /// </summary>
	public void Load()
	{
		unlocked = Data.WeaponUnlocked(id);
	}

    /// <summary>
    /// This method sets the unlocked and on state of the weapon attachment with the given upgrade ID.
    /// </summary>
    /// <param name="upgradeID"></param>
    /// <param name="unlocked"></param>
    /// <param name="on"></param>
	public void SetAttachment(WeaponUpgrade.ID upgradeID, bool unlocked, bool on)
	{
		attachmentManager.SetAttachment(upgradeID, unlocked, on);
	}
	
	/// <summary>
	/// Set renderers, locks, and lock icons.
	/// </summary>
	public void Set()
	{
		if(null == transform)
			return;

		renderer = GetComponentsInChildren<Renderer>(true);
		SpriteRenderer[] sArray = GetComponentsInChildren<SpriteRenderer>();
		
		locked = sArray[0];
		lockedIcon = sArray[1];
	}

    /// <summary>
    /// This method shows the lock graphics and icon while the weapon is locked.
    /// </summary>
	public void ActiveLock()
	{
		Load();
		bool locked = !unlocked;
		
		this.locked.gameObject.SetActive(locked);
		this.lockedIcon.gameObject.SetActive(locked);
	}
	
	public void SetActive(bool value)
	{
		gameObject.SetActive(value);
	}
	
	public void SetMaterial(Material material)
	{
		bool spriteRenderer = false;
		
		for(int i = 0; i < renderer.Length; i++)
		{
			spriteRenderer = renderer[i].GetType() == typeof(SpriteRenderer);
			
            // Sprite Renderer
			if(spriteRenderer)
			{
				if(material.name.Contains("Transparent"))
					((SpriteRenderer)renderer[i]).color = new Color(1, 1, 1, 0.5f);
				else
					((SpriteRenderer)renderer[i]).color = Color.white;
			}
			// Renderer
			else
			{
				renderer[i].material = material;
			}
		}
	}
}
