/*
 * Runs the first-person player's vitals and per-frame state: health with delayed regeneration,
 * optional hunger and thirst meters that fill over time and drain health once full, pause and
 * bullet time done by scaling Time.timeScale, zoom toggling, crosshair and "tap" pickup prompts,
 * and a level clock that counts up and down. Awake registers this instance with Locator, and Start
 * resolves the collaborators that Update and FixedUpdate then read every frame and physics step.
 * Damage comes in through ApplyDamage and healing or hunger/thirst loss through HealPlayer; both
 * change hitPoints and refresh the HP text and the managerUI health bar.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FPSPlayer : MonoBehaviour {
    /// <summary>
    /// Fetched in Start; its NoAds flag decides whether the death prompt shows an ad, and its
    /// IAPWeapons flag forces the save-me panel on lethal damage.
    /// </summary>
    private LaunchController launchController;

	[ReadOnly]
	public float hitPoints = 100.0f;
	[ReadOnly]
	public float maximumHitPoints = 200.0f;
	[ReadOnly]
	public float maxRegenHealth = 100.0f;
	[ReadOnly]
	public float healthRegenDelay = 7.0f;
	[ReadOnly]
	public float healthRegenRate = 25.0f;
	[ReadOnly]
	public GUIStyle GameStyle;
	[HideInInspector]
	public Ironsights IronsightsComponent;
	[HideInInspector]
	public InputControl InputComponent;
	[HideInInspector]
	public FPSRigidBodyWalker FPSWalkerComponent;
	[HideInInspector]
	public PlayerWeapons weaponManager;
	[HideInInspector]
	public WorldRecenter WorldRecenterComponent;
	[HideInInspector]
	public Weapon WeaponBehaviorComponent;
	[HideInInspector]
	public SmoothMouseLook MouseLookComponent;
	[HideInInspector]
	public WeaponEffects WeaponEffectsComponent;
	[HideInInspector]
	public GameObject[] children;
	[HideInInspector]
	public GameObject weaponCameraObj;
	[HideInInspector]
	public GameObject weaponObj;
	[HideInInspector]
	public GameObject painFadeObj;
	[HideInInspector]
	public GameObject levelLoadFadeObj;
	[HideInInspector]
	public GameObject hungerGuiObj;
	[HideInInspector]
	public GameObject hungerGuiObjInstance;
	[HideInInspector]
	public GameObject thirstGuiObj;
	[HideInInspector]
	public GameObject thirstGuiObjInstance;
	[HideInInspector]
	public GameObject helpGuiObj;
	[HideInInspector]
	public GameObject helpGuiObjInstance;
	[HideInInspector]
	private AudioSource[] aSources;
	private Transform cameraTransform;
	[ReadOnly]
	public bool regenerateHealth;
	/// <summary>
	/// Earliest time the next pain sound may play; starting at -1 lets the first hit sound at once.
	/// </summary>
	private float gotHitTimer = -1.0f;
	/// <summary>
	/// Set by ApplyDamage and by each starvation or thirst tick; regeneration waits
	/// healthRegenDelay from this moment.
	/// </summary>
	private float timeLastDamaged;
	[ReadOnly]
	public bool usePlayerHunger;
	[HideInInspector]
	public float hungerPoints;
	private float lastHungerTime;
	private float lastStarveTime;
	private float maxHungerPoints = 100f;
	[ReadOnly]
	public float hungerInterval = 7.0f;
	[ReadOnly]
	public float starveInterval = 3.0f;
	[ReadOnly]
	public float starveAmt = -5.0f;
	[ReadOnly]
	public bool usePlayerThirst;
	[HideInInspector]
	public float thirstPoints;
	private float lastThirstTime;
	private float lastThirstDamTime;
	private float maxThirstPoints = 100f;
	[ReadOnly]
	public float thirstInterval = 7.0f;
	[ReadOnly]
	public float thirstDamInterval = 3.0f;
	[ReadOnly]
	public float thirstDamAmt = -5.0f;
	[ReadOnly]
	public Texture2D painTexture;
	/// <summary>
	/// Base tint for the pain overlay; ApplyDamage copies it and replaces the alpha with damage /
	/// 5.
	/// </summary>
	private Color PainColor = new Color(0.221f, 0.000f, 0.000f, 0.44f);
	[ReadOnly]
	public float painScreenKickAmt = 0.016f;
	private Color painFadeColor;
	[ReadOnly]
	public bool allowBulletTime = true;
	[ReadOnly]
	public bool showHelpText = true;
	/// <summary>
	/// The time scale saved when pausing, so unpausing during bullet time resumes at the slowed
	/// speed rather than at 1.
	/// </summary>
	private float pausedTime;
	[HideInInspector]
	public bool bulletTimeActive;
	[ReadOnly]
	public float bulletTimeSpeed = 0.35f;
	/// <summary>
	/// When zoom last ended; the crosshair stays hidden until 0.2 seconds after it.
	/// </summary>
	private float zoomStopTime;
	[HideInInspector]
	public bool zoomed;
	/// <summary>
	/// True while not zoomed; lets FixedUpdate stamp zoomStopTime once on the step zoom turns off
	/// instead of every step.
	/// </summary>
	private bool zoomBtnState = true;
	/// <summary>
	/// zoomStart and zoomEnd hold the times of the last zoom press and release; their difference is
	/// compared against zoomDelay to tell a tap from a hold.
	/// </summary>
	private float zoomStart = -2.0f;
	/// <summary>
	/// zoomStartState and zoomEndState are edge flags so each press and each release is handled in
	/// one step only.
	/// </summary>
	private bool zoomStartState;
	private float zoomEnd;
	private float zoomDelay = 0.4f;
	private bool zoomEndState;
	[ReadOnly]
	public bool crosshairEnabled = true;
	/// <summary>
	/// True while the tap icon is shown in place of the crosshair; UpdateReticle(true) is called
	/// only while it is set, so the crosshair is restored once, not every step.
	/// </summary>
	private bool crosshairTextureState;
	/// <summary>
	/// Tracks whether the zoom/reload logic last showed or hid the crosshair, so each SetActive
	/// call happens on a change only.
	/// </summary>
	private bool crosshairVisibleState = true;
	[ReadOnly]
	public bool useSwapReticle = true;
	[ReadOnly]
	public LayerMask rayMask;
	/// <summary>
	/// Equals "use was not held in the previous physics step"; a pickup fires only when this is
	/// true and use is held, so holding the button triggers one pickup, not one per step.
	/// </summary>
	private bool pickUpBtnState = true;
	[HideInInspector]
	public bool restarting;
	//sound clips
	[ReadOnly]
	public AudioClip painLittle;
	[ReadOnly]
	public AudioClip painBig;
	[ReadOnly]
	public AudioClip painDrown;
	[ReadOnly]
	public AudioClip gasp;
	[ReadOnly]
	public AudioClip catchBreath;
	[ReadOnly]
	public AudioClip die;
	[ReadOnly]
	public AudioClip dieDrown;
	[ReadOnly]
	public AudioClip jumpfx;
	[ReadOnly]
	public AudioClip enterBulletTimeFx;
	[ReadOnly]
	public AudioClip exitBulletTimeFx;

    private UIManager managerUI;
    private UIGamePlay gamePlayUI;

    /// <summary>
    /// Elapsed level time counted up by StartClock and exposed through GetMinutes and GetSeconds.
    /// </summary>
    private int m_CurrentMinutes;
    private int m_CurrentSeconds;

    private string m_Timer;

    /// <summary>
    /// Time left to beat the level, counted down by StartClock from TimeManager's per-level targets
    /// and read by the CountingDown properties.
    /// </summary>
    private int countingDownMinutes;
    private int countingDownSeconds;

    public int CountingDownMinutes
    {
        get { return countingDownMinutes; }
    }

    public int CountingDownSeconds
    {
        get { return countingDownSeconds; }
    }

    private GUIStyle m_BackgroundGUI;
	[HideInInspector]
	public bool invencibilityActive;


	void Awake() {

        // Register this objects' services.
        Locator.Add<FPSPlayer>(this, true);
    }


	void Start() {

        // Get services
        launchController = Locator.Get<LaunchController>();
        managerUI = Locator.Get<UIManager>();
        gamePlayUI = Locator.Get<UIGamePlay>();

        // MouseLookComponent is taken from the camera's parent; ReenableCamera falls back to the
        // camera itself if none is found there.
        cameraTransform = Camera.main.transform;
		IronsightsComponent = GetComponent<Ironsights>();
		InputComponent = GetComponent<InputControl>();
		FPSWalkerComponent = GetComponent<FPSRigidBodyWalker>();
		weaponManager = weaponObj.GetComponent<PlayerWeapons>();
		WorldRecenterComponent = GetComponent<WorldRecenter>();
		MouseLookComponent = cameraTransform.parent.transform.GetComponent<SmoothMouseLook>();
		WeaponEffectsComponent = weaponObj.GetComponent<WeaponEffects>();

		// Integer division: a 1920-pixel-wide screen gives 1920 / 35 = 54.
		GameStyle.fontSize = Screen.width / 35;

		m_BackgroundGUI = new GUIStyle();
		m_BackgroundGUI.normal.textColor = Color.black;
		m_BackgroundGUI.font = GameStyle.font;
		m_BackgroundGUI.fontSize = GameStyle.fontSize;
		m_BackgroundGUI.fontStyle = FontStyle.Bold;

		// The clock runs as a coroutine; StopClock ends it.
		StartCoroutine(StartClock());

		// The stored spawn is 1.5 units above the current position; ReturnToStart reads it back.
		Data.PlayerSpawnPoint(transform.position + Vector3.up * 1.5f);
		Data.PlayerSpawnRotation(transform.rotation);

		// Time.timeScale is global and outlives scene loads, so a level loaded while paused or in
		// bullet time would otherwise start slowed or frozen.
		Time.timeScale = 1;

		// Turns off physics contacts between these pairs of layers for the whole scene.
		Physics.IgnoreLayerCollision(11,12);
		Physics.IgnoreLayerCollision(12,12);
		Physics.IgnoreLayerCollision(11,9);
		Physics.IgnoreLayerCollision(9,13);
		Physics.IgnoreLayerCollision(8,2);
		Physics.IgnoreLayerCollision(8,13);
		Physics.IgnoreLayerCollision(8,12);
		Physics.IgnoreLayerCollision(8,11);
		Physics.IgnoreLayerCollision(8,10);
		Physics.IgnoreLayerCollision(8,9);

		GameObject levelLoadFade = Instantiate(levelLoadFadeObj);
		// Starts the scene with a two-second black LevelLoadFade; restart and death call the same
		// fade with the last argument false.
		levelLoadFade.GetComponent<LevelLoadFade>().FadeAndLoadLevel(Color.black,2.0f,true);

		if(showHelpText)
			helpGuiObjInstance = Instantiate(helpGuiObj, Vector3.zero, transform.rotation);

		if(UIInformationManager.Instance && UIInformationManager.Instance.m_HealthText)
			UIInformationManager.Instance.m_HealthText.text = "HP: " + hitPoints.ToString();

        // Passes 100 as the bar's scale even though maximumHitPoints is 200.
        managerUI.SetHealth(hitPoints, 100.0f);

        if (usePlayerHunger) {
            hungerGuiObjInstance = Instantiate(hungerGuiObj, Vector3.zero, transform.rotation);
            HungerText hungerGuis = hungerGuiObjInstance.GetComponent<HungerText>();
            // GetComponentsInChildren includes the root's own HungerText, so index 1 is a second
            // HungerText beneath it; the prefab needs at least two or this throws.
            HungerText[] hungerGuisChild = hungerGuiObjInstance.GetComponentsInChildren<HungerText>();
            hungerGuis.hungerGui = hungerPoints;
            hungerGuisChild[1].hungerGui = hungerPoints;
        }

        if (usePlayerThirst) {
            thirstGuiObjInstance = Instantiate(thirstGuiObj, Vector3.zero, transform.rotation);
            ThirstText thirstGuis = thirstGuiObjInstance.GetComponent<ThirstText>();
            ThirstText[] thirstGuisChild = thirstGuiObjInstance.GetComponentsInChildren<ThirstText>();
            thirstGuis.thirstGui = thirstPoints;
            thirstGuisChild[1].thirstGui = thirstPoints;
        }
    }

	public void ReturnToStart() {

		Rigidbody playerBody = gameObject.GetComponent<Rigidbody>();
		CameraKick cameraKick = Locator.Get<CameraKick>();
		// MovePosition only takes effect on the next physics step, so the transform is also set
		// directly below to move the player this frame.
		Vector3 initialControllerPos = Data.PlayerSpawnPoint();
		
		if(playerBody) {
			playerBody.MovePosition(initialControllerPos);
			playerBody.velocity = Vector3.zero;
		}
		
		transform.position = initialControllerPos;
		cameraKick.Respawn();
	}

	void Update() {
		// Looked up every frame; the first AudioSource plays bullet-time sounds, and a player with
		// none would throw here.
		AudioSource[] aSources = GetComponents<AudioSource>();
		AudioSource soundAudio = aSources[0];
        if (InputComponent.pausePress) {
			// Pausing saves the current scale: if paused at 0.35 during bullet time, unpausing
			// restores 0.35 and the ramp below carries on from there.
			if(Time.timeScale > 0) {
				pausedTime = Time.timeScale;
				Time.timeScale = 0;
			} else {
				Time.timeScale = pausedTime;
			}
		}

		if(allowBulletTime) {
			if(InputComponent.bulletTimePress) {
				if(!bulletTimeActive) {
					soundAudio.clip = enterBulletTimeFx;
					soundAudio.PlayOneShot(soundAudio.clip, 1.0f);
					bulletTimeActive = true;
				}else{
					soundAudio.clip = exitBulletTimeFx;
					soundAudio.PlayOneShot(soundAudio.clip, 1.0f);
					bulletTimeActive = false;
				}
			}
			
			// Sound pitch follows the time scale, so audio slows with bullet time and is silent at
			// pause (pitch 0).
			soundAudio.pitch = Time.timeScale;

			// The ramp is skipped while paused so it cannot lift the scale off 0.
			if(Time.timeScale > 0) { // < game pause check..
				if (bulletTimeActive) {
					// Time.deltaTime is itself scaled, so the step shrinks as time slows: near
					// 0.35 at 60 fps each step is about 3 × 0.35 / 60 ≈ 0.0175.
					Time.timeScale = Mathf.MoveTowards(Time.timeScale, bulletTimeSpeed, Time.deltaTime * 3);
				}else if((1 - Mathf.Abs(Time.timeScale)) > 0.05f) {
					Time.timeScale = Mathf.MoveTowards(Time.timeScale, 1, Time.deltaTime * 3);
				}else{
					Time.timeScale = 1;
				}
			}
		}

		// change zoom delay depending on zoom type
		switch(IronsightsComponent.zoomMode) {
			case Ironsights.zoomType.both:
				zoomDelay = 0.4f;
			break;
			case Ironsights.zoomType.hold:
				zoomDelay = 0f;
			break;
			case Ironsights.zoomType.toggle:
				zoomDelay = 999f;
			break;
		}

		//handle health regeneration
		if(regenerateHealth) {
			if(hitPoints < maxRegenHealth) {
				// Example: damaged at t = 10 with a 7-second delay, healing starts on the first
				// frame after t = 17 and runs until hitPoints reaches maxRegenHealth.
				if((timeLastDamaged + healthRegenDelay) < Time.time) {
					HealPlayer(healthRegenRate * Time.deltaTime);
				}
			}
		}

		//handle player hunger
		if(usePlayerHunger) {
			if((lastHungerTime + hungerInterval) < Time.time) {
				// UpdateHunger resets lastHungerTime; if the player is dead it returns first, so
				// this condition stays true but nothing changes.
				UpdateHunger(1.0f);
			}
			// The equality test works because UpdateHunger clamps to exactly maxHungerPoints. This
			// branch lowers health but does not call Die; OnGUI offers the choice once health
			// falls below 1.
			if(hungerPoints == maxHungerPoints && (lastStarveTime + starveInterval) < Time.time && hitPoints > 0) {
				HealPlayer(starveAmt);
				GameObject painFade = Instantiate(painFadeObj);
				painFade.GetComponent<PainFade>().FadeIn(PainColor,painTexture,0.75f);

				// Resetting timeLastDamaged keeps regeneration paused while starving, since each
				// tick comes sooner than healthRegenDelay.
				timeLastDamaged = Time.time;
				lastStarveTime = Time.time;
			}
		}
		
		//handle player thirst
		if(usePlayerThirst) {
			if((lastThirstTime + thirstInterval) < Time.time) {
				UpdateThirst(1.0f);
			}
			// Thirst mirrors hunger, but here reaching below 1 HP calls Die directly.
			if(thirstPoints == maxThirstPoints && (lastThirstDamTime + thirstDamInterval) < Time.time && hitPoints > 0) {
				HealPlayer(thirstDamAmt);
				GameObject painFade = Instantiate(painFadeObj);
				painFade.GetComponent<PainFade>().FadeIn(PainColor,painTexture,0.75f);

				if(hitPoints < 1) {
					Die();
				}

				timeLastDamaged = Time.time;
				lastThirstDamTime = Time.time;
			}
		}
	}


	//offer health for a trailer while the player lies starved to death
	void OnGUI() {
		// Shown each GUI pass while starved and dead. After "Yes", hunger is still full, so
		// starvation resumes: 100 HP at -5 every 3 seconds lasts about 60 seconds, and
		// regeneration never starts because each tick resets timeLastDamaged.
		if(usePlayerHunger && hungerPoints == maxHungerPoints && hitPoints < 1) {
			GUI.Label(new Rect(Screen.width * 0.25f, Screen.height * 0.2f, Screen.width * 0.50f, Screen.height * 0.11f), "You just died", GameStyle);
			GUI.Label(new Rect(Screen.width * 0.25f, Screen.height * 0.35f, Screen.width * 0.50f, Screen.height * 0.11f), "Want to earn Health by watching an awesome Video Game Trailer?", GameStyle);
			if(GUI.Button(new Rect(Screen.width * 0.2f, Screen.height * 0.65f, Screen.width * 0.1f, Screen.height * 0.11f), "Yes", GameStyle)) {
                        if (!launchController.NoAds)
                        {
                            AdCentral.ShowAd("Ad5Death");
                        }
				// Health is below 1 here, so adding 100 leaves it below 101.
				HealPlayer(100);
			}

			if(GUI.Button(new Rect(Screen.width * 0.55f, Screen.height * 0.65f, Screen.width * 0.1f, Screen.height * 0.11f), "No", GameStyle)) {
				// SendMessage calls Die on every component of this GameObject that has one,
				// including this class's private Die.
				SendMessage("Die");
			}
		}
	}


	void FixedUpdate() {

		// Read before the zoom and crosshair checks, which all assume an active weapon is set.
		Weapon currentWeapon = weaponManager.activeWeapon;

        // Restart?
        if (InputComponent.restartHold) {

			// Restores normal speed first so the fade and any later scene do not run slowed or
			// paused.
			Time.timeScale = 1;

			GameObject levelLoadFade = Instantiate(levelLoadFadeObj);
			LevelLoadFade fadeScript = levelLoadFade.GetComponent<LevelLoadFade>();
			fadeScript.FadeAndLoadLevel(Color.black,2.0f,false);
			restarting = true;

			// Runs on every physics step while restart is held, disabling each enabled behaviour
			// found under the listed objects.
			foreach(GameObject gameObj in children) {
				Component[] childBehaviors = gameObj.GetComponentsInChildren<MonoBehaviour>();

				foreach(Component childBehavior in childBehaviors) {
					MonoBehaviour child = childBehavior as MonoBehaviour;

					if(child) {
						child.enabled = false;
					}
				}
			}
		}

		//zoom logic
		if(InputComponent.zoomHold && currentWeapon.canZoom && (!IronsightsComponent.reloading) && (!FPSWalkerComponent.proneMove && !FPSWalkerComponent.hideWeapon)) {
            if (!zoomStartState) {
                zoomStart = Time.time;
                zoomStartState = true;
                zoomEndState = false;

                // zoomEnd is the previous release and zoomStart is now, so this difference is zero
                // or negative and any non-negative delay passes: every new press flips zoomed.
                if (zoomEnd - zoomStart < (zoomDelay * Time.timeScale)) {
                    if (!zoomed) {
                        zoomed = true;
                    }
                    else {
                        zoomed = false;
                    }
                }
            }
        }
        else {
            if (!zoomEndState) {
                zoomEnd = Time.time;
                zoomEndState = true;
                zoomStartState = false;

                // Here the difference is how long the button was held. In both mode at normal
                // speed a 0.2 s tap keeps the zoom state the press set, while a 0.6 s hold clears
                // it on release; at time scale 0.35 the threshold becomes 0.14 s.
                if (zoomEnd - zoomStart > (zoomDelay * Time.timeScale)) {
                    zoomed = false;
                }
            }
        }


        // Prone forces zoom off and marks the release as handled, so the next press starts a fresh
        // cycle.
        if(FPSWalkerComponent.proneMove) {
			zoomEndState = true;
			zoomStartState = false;
			zoomed = false;
		}


        if(zoomed) {
			zoomBtnState = false;
		}
        else {
			if(!zoomBtnState) {
				zoomStopTime = Time.time;
				zoomBtnState = true;
			}
		}

		//crosshair logic
		if(IronsightsComponent.reloading || zoomed) {
            // A weapon with a nonzero meleeSwingDelay, or being unarmed, keeps its crosshair while
            // reloading or zoomed.
            if(currentWeapon.meleeSwingDelay == 0 && !currentWeapon.unarmed && crosshairVisibleState) {
				gamePlayUI.crosshairs.gameObject.SetActive(false);
				crosshairVisibleState = false;
			}
		}
        else if(currentWeapon.bulletsPerClip != currentWeapon.bulletsToReload && 
                (currentWeapon.reloadLastStartTime + currentWeapon.reloadLastTime) < Time.time || 
                currentWeapon.bulletsPerClip == currentWeapon.bulletsToReload)		
        {
			if(!crosshairVisibleState && zoomStopTime + 0.2f < Time.time) {
				gamePlayUI.crosshairs.gameObject.SetActive(true);
				crosshairVisibleState = true;
			}
		}

        // tap logic

        // Is the player not:
        // Reloading
        // Reloading at the end of their clip
        // Swapping weapons
        // Holding an object
        bool notInActionState = !IronsightsComponent.reloading && !currentWeapon.lastReload && !weaponManager.switching && !FPSWalkerComponent.holdingObject;

        if (notInActionState) {

            // Is the player not running forwards?
            bool notRunningForward = !FPSWalkerComponent.canRun || FPSWalkerComponent.inputY == 0;

            // Static - Have exited a sprint more than .4 seconds ago?
            bool isStationary = (FPSWalkerComponent.sprintStopTime + 0.4f < Time.time);
            
            // Pickup prompts need the player not running forward and more than 0.4 s past the last
            // sprint stop.
            if (notRunningForward && isStationary) {
                RaycastHit hit;
                Vector3 origin = cameraTransform.position;
                Vector3 target = cameraTransform.position + (cameraTransform.forward * FPSWalkerComponent.RayCastHeight);

                // Linecast takes the first collider on the line with no layer mask, so a
                // non-usable collider in front of a usable one blocks the prompt.
                if (Physics.Linecast(origin, target, out hit)) {

                    // Try and send a message to the raycast hit to let them know you want to pick it up.
                    if (hit.collider.gameObject.tag == "Usable") {

                        // Queue pickup if the player is interacting with it
                        if (pickUpBtnState && InputComponent.useHold) {
                            // SendMessageUpwards calls the method on the hit object and its
                            // parents; DontRequireReceiver means a receiver for either message is
                            // optional.
                            hit.collider.SendMessageUpwards("PickUpItem", SendMessageOptions.DontRequireReceiver);
                            hit.collider.SendMessageUpwards("ActivateObject", SendMessageOptions.DontRequireReceiver);
                            pickUpBtnState = false;
                            FPSWalkerComponent.cancelSprint = true;
                        }

                        // ====== START TAP UI CODE ====== //

                        if (pickUpBtnState) {
                            // Is it a weapon?
                            if (hit.collider.gameObject.GetComponent<WeaponPickupC17>()) {
                                WeaponPickupC17 pickup = hit.collider.gameObject.GetComponent<WeaponPickupC17>();
                                // Settings is indexed by the pickup's weaponID, so the ID must be
                                // a valid index into it.
                                Weapon weapon = weaponManager.Settings[pickup.weaponID];

                                // Adding a new weapon?
                                if (weaponManager.totalWeapons == weaponManager.maxWeapons && weapon.addsToTotalWeaps) {
                                    if (!weapon.unlocked && !weapon.dropWillDupe) {
                                        if (!useSwapReticle) {
                                            if (pickup.weaponPickupReticle) {
                                                UISetTapElement(activeTap: true, activeLabel: true, sprite: gamePlayUI.tapSprite);
                                            } else {
                                                UISetTapElement(activeTap: true, activeLabel: true, sprite: gamePlayUI.tapSprite);
                                            }
                                        } else {
                                            UISetTapElement(activeTap: true, activeLabel: true, sprite: gamePlayUI.swapSprite);
                                        }
                                    } else {
                                        if (!pickup.removeOnUse) {
                                            UISetTapElement(activeTap: true, activeLabel: false, sprite: gamePlayUI.swapSprite);
                                        } else {
                                            if (pickup.weaponPickupReticle) {
                                                UISetTapElement(activeTap: true, activeLabel: true, sprite: gamePlayUI.tapSprite);
                                            } else {
                                                UISetTapElement(activeTap: true, activeLabel: true, sprite: gamePlayUI.tapSprite);
                                            }
                                        }
                                    }
                                } else {
                                    // UntilUnlocked + Does not cause a dupe
                                    if ((!weapon.unlocked && !weapon.dropWillDupe) || pickup.removeOnUse) {
                                        if (pickup.weaponPickupReticle) {
                                            UISetTapElement(activeTap: true, activeLabel: true, sprite: gamePlayUI.tapSprite);
                                        } else {
                                            UISetTapElement(activeTap: true, activeLabel: true, sprite: gamePlayUI.tapSprite);
                                        }
                                    } else {
                                        UISetTapElement(activeTap: true, activeLabel: false, sprite: gamePlayUI.tapSprite);
                                    }
                                }
                                // Not a weapon, is it a health pack?
                            } else if (hit.collider.gameObject.GetComponent<HealthPickup>()) {
                                HealthPickup pickup = hit.collider.gameObject.GetComponent<HealthPickup>();

                                if (pickup.healthPickupReticle) {
                                    UISetTapElement(activeTap: true, activeLabel: true, sprite: gamePlayUI.tapSprite);
                                } else {
                                    UISetTapElement(activeTap: true, activeLabel: true, sprite: gamePlayUI.tapSprite);
                                }
                                // Is it ammo?
                            } else if (hit.collider.gameObject.GetComponent<AmmoPickupC17>()) {
                                AmmoPickupC17 pickup = hit.collider.gameObject.GetComponent<AmmoPickupC17>();

                                if (pickup.ammoPickupReticle) {
                                    UISetTapElement(activeTap: true, activeLabel: true, sprite: gamePlayUI.tapSprite);
                                } else {
                                    UISetTapElement(activeTap: true, activeLabel: true, sprite: gamePlayUI.tapSprite);
                                }
                            } else {
                                UISetTapElement(activeTap: true, activeLabel: true, sprite: gamePlayUI.tapSprite);
                            }
                        }

                        // ====== END TAP UI CODE ====== //

                        UpdateReticle(false);

                        // The hit object is not usable
                    } else {
                        // Restores the crosshair only if the tap icon was showing, so nothing is
                        // toggled on ordinary steps.
                        if (crosshairTextureState) {
                            UpdateReticle(true);
                        }
                    }

                    // Linecast hit nothing
                } else {
                    if (crosshairTextureState) {
                        UpdateReticle(true);
                    }
                }

                // The player is sprinting
            } else {
                if (crosshairTextureState) {
                    UpdateReticle(true);
                }
            }

            // The player is in an action state, force the crosshair?
        } else {
            if (crosshairTextureState) {
                UpdateReticle(true);
            }
        }

        // Saved for the next step: holding use for three steps triggers a pickup on the first
        // only.
        if (InputComponent.useHold) {
            pickUpBtnState = false;
        } else {
            pickUpBtnState = true;
        }
    }

	/// <summary>
	/// true shows the crosshair and hides the tap icon and label; false does the reverse. It sets
	/// the crosshair directly, without consulting crosshairVisibleState.
	/// </summary>
	void UpdateReticle(bool reticleType) {
        if (!reticleType) {
            gamePlayUI.tapIcon.gameObject.SetActive(true);
            gamePlayUI.tapLabel.gameObject.SetActive(true);
            gamePlayUI.crosshairs.gameObject.SetActive(false);
            crosshairTextureState = true;
        }
        else
        {
            gamePlayUI.tapIcon.gameObject.SetActive(false);
            gamePlayUI.tapLabel.gameObject.SetActive(false);
            gamePlayUI.crosshairs.gameObject.SetActive(true);
            crosshairTextureState = false;
        }
	}

	/// <summary>
	/// Also used with negative amounts for hunger and thirst loss; only the upper bound is clamped,
	/// so health can fall below zero. Example: 190 + 25 = 215 exceeds 200, so health becomes 200.
	/// </summary>
	public void HealPlayer(float healAmt) {
        if (hitPoints + healAmt > maximumHitPoints) {
            hitPoints = maximumHitPoints;
        }
        else { 
			hitPoints += healAmt;
		}

		UIInformationManager.Instance.m_HealthText.text = "HP: " + Mathf.Round(hitPoints).ToString();
        managerUI.SetHealth(Mathf.Round(hitPoints), 100.0f);

        // Colour bands: 25 or less red, 26 to 40 yellow, above that white.
        if (hitPoints <= 25) {
			UIInformationManager.Instance.m_HealthText.color = Color.red;
		}
		else if(hitPoints <= 40) {
			UIInformationManager.Instance.m_HealthText.color = Color.yellow;
		}
		else {
			UIInformationManager.Instance.m_HealthText.color = Color.white;
		}
	}

	/// <summary>
	/// Adds hunger, clamps it at maxHungerPoints and stamps lastHungerTime; dead players are
	/// skipped without stamping the time.
	/// </summary>
	public void UpdateHunger(float hungerAmt) {
		if(hitPoints < 1) {
			return;
		}
		HungerText hungerGui = hungerGuiObjInstance.GetComponent<HungerText>();
		HungerText[] hungerGuis = hungerGuiObjInstance.GetComponentsInChildren<HungerText>();

		if(hungerPoints + hungerAmt > maxHungerPoints) {
			hungerPoints = maxHungerPoints;
		}else{
			hungerPoints = hungerPoints + hungerAmt;
		}
		hungerGui.hungerGui = Mathf.Round(hungerPoints);
		// Both the root text and its second copy (index 1 of GetComponentsInChildren, which
		// includes the root) show the rounded value; only the root is recoloured below.
		hungerGuis[1].hungerGui = Mathf.Round(hungerPoints);

		// Up to 65 uses the text's own colour, up to 85 yellow, above that red; at 100 starvation
		// begins.
		if(hungerPoints <= 65) {
			hungerGui.GetComponent<GUIText>().material.color = hungerGui.textColor;
		}
		else if(hungerPoints <= 85) {
			hungerGui.GetComponent<GUIText>().material.color = Color.yellow;
		}
		else {
			hungerGui.GetComponent<GUIText>().material.color = Color.red;
		}

		lastHungerTime = Time.time;
	}

	/// <summary>
	/// Same pattern as UpdateHunger, applied to thirst and lastThirstTime.
	/// </summary>
	public void UpdateThirst(float thirstAmt) {
		if(hitPoints < 1) {
			return;
		}
		ThirstText thirstGui = thirstGuiObjInstance.GetComponent<ThirstText>();
		ThirstText[] thirstGuis = thirstGuiObjInstance.GetComponentsInChildren<ThirstText>();

		if(thirstPoints + thirstAmt > maxThirstPoints) {
			thirstPoints = maxThirstPoints;
		}else{
			thirstPoints = thirstPoints + thirstAmt;
		}
		thirstGui.thirstGui = Mathf.Round(thirstPoints);
		thirstGuis[1].thirstGui = Mathf.Round(thirstPoints);

		if(thirstPoints <= 65) {
			thirstGui.GetComponent<GUIText>().material.color = thirstGui.textColor;
		}
		else if(thirstPoints <= 85) {
			thirstGui.GetComponent<GUIText>().material.color = Color.yellow;
		}
		else {
			thirstGui.GetComponent<GUIText>().material.color = Color.red;
		}
		lastThirstTime = Time.time;
	}

	public void ApplyDamage(int damage) {

        if (invencibilityActive)
            return;

        // Will the amount they have be less than 0?
        if (hitPoints - damage * (1 - 0.33f * PowerUp.armor) <= 0)
        {
            Debug.Log("COUNT!!!!!!!!!!!!!!!!!: " + managerUI.AdsCount);

            // Save-me is offered while fewer than 3 ads have been counted or when IAPWeapons is
            // set; otherwise the remove-ads panel is shown.
            if (managerUI.AdsCount < 3 || launchController.IAPWeapons)
            {
                managerUI.saveMe.gameObject.SetActive(true);
                managerUI.removeAds.gameObject.SetActive(false);
            }
            else
            {
                managerUI.removeAds.gameObject.SetActive(true);
                managerUI.saveMe.gameObject.SetActive(false);

            }
        }

        // Player is dead?
        if (hitPoints < 1)
            return;

        // Apply hit timer
        timeLastDamaged = Time.time;

        // Apply damage/armour
        hitPoints -= damage * (1 - 0.33f * PowerUp.armor);
        
		UIInformationManager.Instance.m_HealthText.text = "HP: " + Mathf.Round(hitPoints).ToString();
        managerUI.SetHealth(Mathf.Round(hitPoints), 100.0f);

        if (hitPoints <= 25) {
			UIInformationManager.Instance.m_HealthText.color = Color.red;
		}
		else if(hitPoints <= 40) {
			UIInformationManager.Instance.m_HealthText.color = Color.yellow;
		}
		else {
			UIInformationManager.Instance.m_HealthText.color = Color.white;
		}
		
		GameObject painFade = Instantiate(painFadeObj);
		painFadeColor = PainColor;
		// Overlay alpha grows with damage: 2 damage gives 0.4, and 5 or more gives 1 or above.
		painFadeColor.a = (damage/5f);

		painFade.GetComponent<PainFade>().FadeIn(painFadeColor, painTexture, 0.75f);

		// Hit sounds
		if(!FPSWalkerComponent.holdingBreath) {
			if(Time.time > gotHitTimer && painBig && painLittle) {
				// hitPoints has already been reduced, so this chooses the big sound for low
				// remaining health or a single hit above 30; both pain sounds then wait 0.5 to
				// 0.75 s.
				if(hitPoints < 40f || damage > 30f) {
					AudioSource.PlayClipAtPoint(painBig, cameraTransform.position);
					gotHitTimer = Time.time + Random.Range(0.5f, 0.75f);
				}else{
					AudioSource.PlayClipAtPoint(painLittle, cameraTransform.position);
					gotHitTimer = Time.time + Random.Range(0.5f, 0.75f);
				}
			}
		} else {
			if(Time.time > gotHitTimer && painDrown) {
				AudioSource.PlayClipAtPoint(painDrown, cameraTransform.position);
				gotHitTimer = Time.time + Random.Range(0.5f, 0.75f);
			}
		}

		// Screen kick on hit (camera kick)

		int camRoll =  Random.Range(100, -100);
		// Rolls strictly between 0 and 50 are pushed to 50 and those between -50 and 0 to -50, so
		// any nonzero roll tilts by at least 50 degrees; a roll of 0 stays 0.
		if(camRoll < 50 && camRoll > 0){
			camRoll = 50;
		}
		if(camRoll < 0 && camRoll > -50){
			camRoll = -50;
		}

		int camPitch =  Random.Range(100, -100);
		if(camPitch < 50 && camPitch > 0){
			camPitch = 50;
		}
		if(camPitch < 0 && camPitch > -50){
			camPitch = -50;
		}

		// camRoll is taken from the x angle and camPitch from the y angle of the camera's local
		// rotation.
		Quaternion rotation = Quaternion.Euler(cameraTransform.localRotation.eulerAngles - new Vector3(camRoll, camPitch, 0f));
		
		float kick;
		if(zoomed) {
			kick = (damage / (painScreenKickAmt * 10f)) / 3f;
		}else{
			// With the default painScreenKickAmt of 0.016, 1 damage gives 1 / 0.16 = 6.25 (about
			// 2.08 when zoomed), so any hit of 1 or more is clamped to the 0.15 maximum.
			kick = (damage / (painScreenKickAmt * 10f));
		}

	   	kick = Mathf.Clamp(kick, 0f, 0.15f);

		// Slerp moves the camera 15% at most of the way toward the tilted rotation, a one-time
		// jolt rather than a continuing motion.
		cameraTransform.localRotation = Quaternion.Slerp(cameraTransform.localRotation, rotation, kick);

	}

	public void setInvencibilityTimer(int invencibilityTime) {
            // Starting by name lets StopCoroutine end a running countdown first, so a new power-up
            // restarts the timer instead of running two.
            StopCoroutine("resetInvencibility");
            StartCoroutine("resetInvencibility", invencibilityTime);
	}

    /// <summary>
    /// Shows the shield panel and counts down once per second; WaitForSeconds uses scaled time, so
    /// bullet time lengthens it and a pause halts it. Example: 3 shows 3, 2, 1, 0, then turns
    /// invincibility off.
    /// </summary>
    IEnumerator resetInvencibility(int invencibilityTime)
    {
        invencibilityActive = true;

        managerUI.SetInvulnerabilityPanelStatus(invencibilityActive);

        int count = invencibilityTime;

        managerUI.UpdateInvulnerabilityShieldText(count.ToString());

        while (count > 0)
        {
            yield return new WaitForSeconds(1);
            count--;
            managerUI.UpdateInvulnerabilityShieldText(count.ToString());
        }

        invencibilityActive = false;

        managerUI.SetInvulnerabilityPanelStatus(invencibilityActive);
    }

    /// <summary>
    /// Clears power-ups and bullet time (Update then ramps the time scale back to 1), plays the
    /// death or drowning sound, zeroes movement input, and starts the fade; hitPoints is not
    /// changed here.
    /// </summary>
    void Die() {
		PowerUp.NoPowerUp();
		bulletTimeActive = false;

		if(!FPSWalkerComponent.drowning) {
			AudioSource.PlayClipAtPoint(die, cameraTransform.position);
		} else {
			AudioSource.PlayClipAtPoint(dieDrown, cameraTransform.position);
		}

		FPSWalkerComponent.inputX = 0;
		FPSWalkerComponent.inputY = 0;
		FPSWalkerComponent.cancelSprint = true;

		GameObject levelLoadFade = Instantiate(levelLoadFadeObj);
		LevelLoadFade fadeScript = levelLoadFade.GetComponent<LevelLoadFade>();
		fadeScript.FadeAndLoadLevel(Color.black,2.0f,false);
	}

	/// <summary>
	/// Falls back to the main camera's SmoothMouseLook when the reference from Start is missing,
	/// and does nothing if neither exists.
	/// </summary>
	public void ReenableCamera() {
		if(!MouseLookComponent) {
			MouseLookComponent = Camera.main.GetComponent<SmoothMouseLook>();
		}

		if(!MouseLookComponent) {
			return;
		}

		MouseLookComponent.enabled = true;
	}

	/// <summary>
	/// Runs the same sequence as Die.
	/// </summary>
	void Respawn() {
		PowerUp.NoPowerUp();
		bulletTimeActive = false;

		if(!FPSWalkerComponent.drowning) {
			AudioSource.PlayClipAtPoint(die, cameraTransform.position);
		} else {
			AudioSource.PlayClipAtPoint(dieDrown, cameraTransform.position);
		}

		FPSWalkerComponent.inputX = 0;
		FPSWalkerComponent.inputY = 0;
		FPSWalkerComponent.cancelSprint = true;

		GameObject levelLoadFade = Instantiate(levelLoadFadeObj);
		LevelLoadFade fadeScript = levelLoadFade.GetComponent<LevelLoadFade>();
		fadeScript.FadeAndLoadLevel(Color.black,2.0f,false);
	}

	public void StopClock() {
		StopCoroutine (StartClock());
		// StopAllCoroutines ends every coroutine this component started, not only the clock.
		StopAllCoroutines ();

	}
	/// <summary>
	/// Without a TimeManager, or in the tutorial, all counters stay at zero and the loop never
	/// starts.
	/// </summary>
	private IEnumerator StartClock() {

        //If no timeManager is found, don't do anything.
        if(!TimeManager.Instance || SceneManagement.IsTutorial)
        {
            m_CurrentSeconds = 0;
            m_CurrentMinutes = 0;
            countingDownSeconds = 0;
            countingDownMinutes = 0;
            yield break;
        }
        
        // The sixth character of the scene name is parsed as a digit and made zero-based: a '2'
        // there gives index 1. A non-digit at that position throws.
        TimeManager.Instance.m_LevelIndex = int.Parse(SceneManagement.Name[5].ToString()) - 1;

        m_CurrentSeconds = 0;
        m_CurrentMinutes = 0;
        countingDownSeconds = TimeManager.Instance.m_SecondsToBeat[TimeManager.Instance.m_LevelIndex];
        countingDownMinutes = TimeManager.Instance.m_MinutesToBeat[TimeManager.Instance.m_LevelIndex];
        UIInformationManager.Instance.m_TimerText.color = Color.white;

        while (true)
        {

            yield return new WaitForSeconds(1f);

            m_CurrentSeconds++;

            if (m_CurrentSeconds == 60)
            {
                m_CurrentSeconds = 0;
                m_CurrentMinutes++;
            }

            // Borrows a minute when seconds go below zero: 2:00 becomes 1:59. At 0:00 the
            // countdown stops and the text turns red on every later tick.
            if (countingDownMinutes > 0 || countingDownSeconds > 0)
            {
                countingDownSeconds--;

                if (countingDownSeconds == -1)
                {
                    countingDownMinutes--;
                    countingDownSeconds = 59;
                }
            }
            else
            {
                UIInformationManager.Instance.m_TimerText.color = Color.red;
            }

            // Pads single-digit seconds, so 1 minute 5 seconds shows as "1:05".
            if (countingDownSeconds < 10)
            {
                UIInformationManager.Instance.m_TimerText.text = countingDownMinutes.ToString() + ":0" + countingDownSeconds.ToString();

            }
            else
            {
                UIInformationManager.Instance.m_TimerText.text = countingDownMinutes.ToString() + ":" + countingDownSeconds.ToString();
            }

        }      
    }

    /// <summary>
    /// If gamePlayUI is missing, tries Locator and then FindObjectOfType; if both find nothing, the
    /// SetActive calls below throw.
    /// </summary>
    private void UISetTapElement(bool activeTap, bool activeLabel, Sprite sprite) {

        if (!gamePlayUI)
        {
            Debug.Log("FPSPlayer.UISetTapElement.gameplay: null -> locating");
            gamePlayUI = Locator.Get<UIGamePlay>();
            Debug.LogFormat("FPSPlayer.UISetTapElement.gameplay: {0} -> setup attempted", gamePlayUI);
            Locator.PrintAllServices(gameObject);
        }

        if (!gamePlayUI)
        {
            Debug.LogError("FPSPlayer.UISetTapElement.gameplay: null -> Exiting");
            gamePlayUI = FindObjectOfType<UIGamePlay>();
        }

        gamePlayUI.tapIcon.gameObject.SetActive(activeTap);
        gamePlayUI.tapLabel.gameObject.SetActive(activeLabel);
        gamePlayUI.tapIcon.sprite = sprite;
    }

    /// <summary>
    /// Returns the elapsed minutes counted up by StartClock, not the countdown.
    /// </summary>
    public int GetMinutes() {
        
        return m_CurrentMinutes;
    }

    /// <summary>
    /// Returns the elapsed seconds within the current minute, from 0 to 59.
    /// </summary>
    public int GetSeconds() {

        return m_CurrentSeconds;
    }
}
