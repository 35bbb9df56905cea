/*
 * The player's input state. Each frame Update turns the HUD buttons of UIInputManager, the
 * CrossPlatformInputManager jump button and the UnityEngine.Input buttons and axes into press
 * (this frame only) and hold flags and look deltas. Disabling it clears them.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class InputControl : MonoBehaviour
{
	/// <summary>
	/// Hold flags stay true on every frame the button is down; FPSRigidBodyWalker reads sprintHold,
	/// crouchHold and jumpHold from here.
	/// </summary>
	[HideInInspector]
	public bool fireHold, zoomHold, useHold, crouchHold, sprintHold, jumpHold;

	/// <summary>
	/// Press flags are true only on the frame the button went down, except restartHold, which is a
	/// hold.
	/// </summary>
	[HideInInspector]
	public bool pausePress, reloadPress, bulletTimePress, restartHold, dropPress, holsterPress;

	[HideInInspector]
	public bool xboxDpadDownPress, xboxDpadLeftPress, xboxDpadRightPress;

	[HideInInspector]
	public bool selectWeap1Press, selectWeap2Press, selectWeap3Press, selectWeap4Press, selectWeap5Press, selectWeap6Press, selectWeap7Press, selectWeap8Press, selectWeap9Press;

	/// <summary>
	/// Look deltas for this frame are the mouse axes plus the HUD's look values; SmoothMouseLook
	/// multiplies them by its sensitivity.
	/// </summary>
	[HideInInspector]
	public float lookX, lookY;

	private void Update()
	{
		fireHold = Input.GetButton("Fire1");
		zoomHold = Input.GetButton("Fire2");
		useHold = Input.GetButton("Use");
		crouchHold = Input.GetButton("Crouch");
		sprintHold = Input.GetButton("Sprint");
		// Jump is the one button read through CrossPlatformInputManager rather than
		// UnityEngine.Input.
		jumpHold = CrossPlatformInputManager.GetButton("Jump");
		pausePress = Input.GetButtonDown("Pause");
		reloadPress = Input.GetButtonDown("Reload");
		lookX = Input.GetAxis("Mouse X");
		lookY = Input.GetAxis("Mouse Y");

		// This runs after the plain Input reads, so the HUD can only add to them: an OR for
		// buttons and a sum for look. Without a UIInputManager, the keyboard and mouse values
		// stand alone.
		UIInputManager ui = UIInputManager.Instance;
		if (ui)
		{
			fireHold |= ui.GetFire();
			zoomHold |= ui.GetZoom();
			useHold |= ui.GetPickUp();
			crouchHold |= ui.GetCrouch();
			sprintHold |= ui.GetRun();
			jumpHold |= ui.GetJump();
			pausePress |= ui.GetPause();
			reloadPress |= ui.GetReload();
			lookX += ui.GetLookX();
			lookY += ui.GetLookY();
		}

		// These presses have no HUD button and come from UnityEngine.Input alone.
		bulletTimePress = Input.GetButtonDown("Bullet Time");
		restartHold = Input.GetButton("Restart");
		dropPress = Input.GetButtonDown("Drop");
		holsterPress = Input.GetButtonDown("Holster");
		xboxDpadDownPress = Input.GetButtonDown("Xbox Dpad Down");
		xboxDpadLeftPress = Input.GetButtonDown("Xbox Dpad Left");
		xboxDpadRightPress = Input.GetButtonDown("Xbox Dpad Right");
		selectWeap1Press = Input.GetButtonDown("Select Weapon 1");
		selectWeap2Press = Input.GetButtonDown("Select Weapon 2");
		selectWeap3Press = Input.GetButtonDown("Select Weapon 3");
		selectWeap4Press = Input.GetButtonDown("Select Weapon 4");
		selectWeap5Press = Input.GetButtonDown("Select Weapon 5");
		selectWeap6Press = Input.GetButtonDown("Select Weapon 6");
		selectWeap7Press = Input.GetButtonDown("Select Weapon 7");
		selectWeap8Press = Input.GetButtonDown("Select Weapon 8");
		selectWeap9Press = Input.GetButtonDown("Select Weapon 9");
	}

	/// <summary>
	/// Update stops while disabled, so without this the last frame's flags would stay set, and a
	/// held fire or sprint would keep acting for readers such as Weapon and FPSRigidBodyWalker.
	/// </summary>
	private void OnDisable()
	{
		fireHold = zoomHold = useHold = crouchHold = sprintHold = jumpHold = false;
		pausePress = reloadPress = bulletTimePress = restartHold = dropPress = holsterPress = false;
		xboxDpadDownPress = xboxDpadLeftPress = xboxDpadRightPress = false;
		selectWeap1Press = selectWeap2Press = selectWeap3Press = selectWeap4Press = selectWeap5Press = false;
		selectWeap6Press = selectWeap7Press = selectWeap8Press = selectWeap9Press = false;
		lookX = lookY = 0f;
	}
}
