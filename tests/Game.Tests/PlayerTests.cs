// The player's jobs in a level as LevelScene builds it, under the launch scene's HUD.
using System;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;
using Object = UnityEngine.Object;

public class PlayerTests : GameTest
{
	/// <summary>
	/// PowerUp fields such as armor are static and set straight on the type, so each test resets
	/// them first. Without this, armour left at 1 by one test would soften the damage another test
	/// expects.
	/// </summary>
	public PlayerTests()
	{
		PowerUp.Reset();
	}

	/// <summary>
	/// These getters look their objects up on every access. After a restart replaces the player,
	/// Pos and the HUD getters therefore follow the new objects.
	/// </summary>
	static UIManager UI => Locator.Get<UIManager>();
	static Text Health => UIInformationManager.Instance.m_HealthText;
	static Vector3 Pos => Locator.Get<FPSPlayer>().transform.position;

	/// <summary>
	/// Builds pointer data that carries only a screen position, with no event system, so UI
	/// handlers can be called directly.
	/// </summary>
	static PointerEventData At(float x, float y) => new PointerEventData(null) { position = new Vector2(x, y) };

	/// <summary>
	/// A tap is pointer down and then pointer up at the origin, with no frame run in between.
	/// </summary>
	static void Tap(UIButton button)
	{
		button.OnPointerDown(At(0f, 0f));
		button.OnPointerUp(At(0f, 0f));
	}

	/// <summary>
	/// Holds the named button for two frames, then runs one frame with it released. Each call is
	/// therefore a full press and release, so two calls in a row count as two presses. The Pause
	/// and Bullet Time toggles below rely on this.
	/// </summary>
	static void Press(string button)
	{
		EngineHost.SetButton(button, true);
		EngineHost.RunFrames(2);
		EngineHost.SetButton(button, false);
		EngineHost.RunFrames(1);
	}

	// A box (trigger on layer 2 unless solid) with the component, set up before it wakes.
	static T Box<T>(Vector3 center, Vector3 size, Action<T> set = null, bool solid = false) where T : Component
	{
		GameObject go = Scenes.Create(typeof(T).Name);
		// Layer 2 is Unity's built-in Ignore Raycast layer, so trigger boxes stay out of raycasts.
		// Solid boxes sit on the Default layer 0, where they can be hit and stood on.
		go.layer = solid ? 0 : 2;
		go.transform.position = center;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = !solid;
		// When T is BoxCollider, this returns the collider added above instead of adding a second
		// one. That is how the walls and blocks get a single solid collider.
		T component = go.GetComponent<T>() ?? go.AddComponent<T>();
		set?.Invoke(component);
		go.SetActive(true);
		return component;
	}

	[Fact]
	public void DamageIsShownSoftenedByArmourAndShieldAndHealed()
	{
		FPSPlayer player = LevelScene.Load();
		// From 100 hit points, a 30 hit leaves 70, shown as text and as 0.7 on the health bar.
		player.ApplyDamage(30);
		Assert.Equal("HP: 70", Health.text);
		Assert.Equal(0.7f, UI.m_HealthBar.value, 3);
		// With armor at 1, each hit costs two thirds of its size. A 45 hit takes 30 (70 to 40,
		// text yellow), a 15 hit takes 10 and a 60 hit takes 40.
		PowerUp.armor = 1;
		player.ApplyDamage(45);
		Assert.Equal("HP: 40", Health.text);
		Assert.Equal(Color.yellow, Health.color);
		player.HealPlayer(20);
		Assert.Equal("HP: 60", Health.text);

		// The three-second shield ignores the 50 hit completely. Its counter reads 3, then 2 after
		// 1.1 s, then 0 after 3.1 s, after which damage lands again.
		player.setInvencibilityTimer(3);
		Text count = UI.invulnerabilityPanel.GetComponentInChildren<Text>();
		Assert.Equal("3", count.text);
		player.ApplyDamage(50);
		Assert.Equal("HP: 60", Health.text);
		EngineHost.RunSeconds(1.1f);
		Assert.Equal("2", count.text);
		EngineHost.RunSeconds(2f);
		Assert.Equal("0", count.text);
		player.ApplyDamage(15);
		Assert.Equal("HP: 50", Health.text);
		player.ApplyDamage(60);
		Assert.Equal("HP: 10", Health.text);
		// At 10 points the player is still alive, so the save-me panel stays closed.
		Assert.False(UI.saveMe.gameObject.activeSelf);
	}

	[Fact]
	public void LethalHitOpensSaveMeOrRemoveAdsFromTheThirdDeath()
	{
		FPSPlayer player = LevelScene.Load();
		// From full health a 100 hit is lethal: the save-me panel opens and timeScale drops to 0.
		player.ApplyDamage(100);
		Assert.True(UI.saveMe.gameObject.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		// With AdsCount at 3, a further hit on the dead player shows removeAds instead of saveMe.
		// Once LaunchController.IAPWeapons is set, saveMe comes back.
		UI.AdsCount = 3;
		player.ApplyDamage(10);
		Assert.True(UI.removeAds.gameObject.activeSelf);
		Assert.False(UI.saveMe.gameObject.activeSelf);
		UI.AdsCount = 3;
		Locator.Get<LaunchController>().IAPWeapons = true;
		player.ApplyDamage(10);
		Assert.True(UI.saveMe.gameObject.activeSelf);
		Assert.False(UI.removeAds.gameObject.activeSelf);
	}

	[Fact]
	public void PauseBulletTimeZoomAndRestart()
	{
		FPSPlayer player = LevelScene.Load();
		Press("Pause");
		Assert.Equal(0f, Time.timeScale);
		Press("Pause");
		Assert.Equal(1f, Time.timeScale);
		// Half a second is let run after each Bullet Time press before timeScale is compared with
		// player.bulletTimeSpeed or 1.
		Press("Bullet Time");
		EngineHost.RunSeconds(0.5f);
		Assert.Equal(player.bulletTimeSpeed, Time.timeScale);
		Press("Bullet Time");
		EngineHost.RunSeconds(0.5f);
		Assert.Equal(1f, Time.timeScale);

		// After selecting the M1911, one second passes before Fire2 toggles zoom. The crosshairs
		// are hidden only while zoomed, and unzooming gets 0.3 s before the check.
		player.weaponManager.SelectWeapon(WeaponID.M1911);
		EngineHost.RunSeconds(1f);
		GameObject crosshairs = Locator.Get<UIGamePlay>().crosshairs.gameObject;
		Press("Fire2");
		Assert.True(player.zoomed);
		Assert.False(crosshairs.activeSelf);
		Press("Fire2");
		EngineHost.RunSeconds(0.3f);
		Assert.False(player.zoomed);
		Assert.True(crosshairs.activeSelf);

		// Restart disables the weapon manager at once. About 2.1 s later the old player is
		// destroyed, so Unity's bool conversion on it gives false, while Locator returns a new
		// player.
		Press("Restart");
		Assert.False(player.weaponManager.enabled);
		EngineHost.RunSeconds(2.1f);
		Assert.False(player);
		Assert.True(Locator.Get<FPSPlayer>());
	}

	/// <summary>
	/// Counts the Use messages it receives by method name. Both methods are private and called
	/// nowhere else here, so the counters show how often each message arrived.
	/// </summary>
	class UseProbe : MonoBehaviour
	{
		public int picked, activated;

		void PickUpItem() => picked++;

		void ActivateObject() => activated++;
	}

	[Fact]
	public void UsableInViewShowsTapPromptAndUseSendsMessages()
	{
		LevelScene.Load();
		EngineHost.RunSeconds(1f);
		UIGamePlay hud = Locator.Get<UIGamePlay>();
		// A solid 1 m box tagged Usable, placed 1.5 m in front of the player at height 1.7, after
		// a second has let the level settle.
		UseProbe probe = Box<UseProbe>(new Vector3(0f, 1.7f, 1.5f), Vector3.one, p => p.tag = "Usable", true);
		EngineHost.RunFrames(2);
		// While the box is in view, the tap icon and label replace the crosshairs.
		Assert.True(hud.tapIcon.gameObject.activeSelf && hud.tapLabel.gameObject.activeSelf);
		Assert.False(hud.crosshairs.gameObject.activeSelf);
		// Use stays held for half a second, yet each message arrives exactly once.
		EngineHost.SetButton("Use", true);
		EngineHost.RunSeconds(0.5f);
		Assert.Equal(1, probe.picked);
		Assert.Equal(1, probe.activated);
		// Moving the box 5 m sideways takes it out of view, and two frames later the crosshairs
		// return.
		probe.transform.position = new Vector3(5f, 1.7f, 1.5f);
		EngineHost.RunFrames(2);
		Assert.False(hud.tapIcon.gameObject.activeSelf);
		Assert.True(hud.crosshairs.gameObject.activeSelf);
	}

	[Fact]
	public void HungerAndThirstRiseAndStarve()
	{
		// Both needs start at 99 with a one-second interval, so a single tick reaches the 100
		// shown at 1.5 s.
		FPSPlayer player = LevelScene.Load("Level1", p =>
		{
			p.usePlayerHunger = p.usePlayerThirst = true;
			p.hungerPoints = p.thirstPoints = 99f;
			p.hungerInterval = p.thirstInterval = 1f;
		});
		GUIText hunger = player.hungerGuiObjInstance.GetComponent<GUIText>();
		EngineHost.RunFrames(1);
		Assert.Equal("99", hunger.text);
		EngineHost.RunSeconds(1.5f);
		Assert.Equal("100", hunger.text);
		// At 100 the hunger text turns red. The thirst value is read from the second GUIText under
		// its object.
		Assert.Equal(Color.red, hunger.material.color);
		Assert.Equal("100", player.thirstGuiObjInstance.GetComponentsInChildren<GUIText>()[1].text);
		EngineHost.RunSeconds(2f);
		// At 100 the needs drain health: 90 after two more seconds, 80 after three more.
		Assert.Equal(90f, player.hitPoints);
		EngineHost.RunSeconds(3f);
		Assert.Equal(80f, player.hitPoints);
		// With thirst off and 5 points left, 3.5 s of hunger ends at exactly 0, not below. The
		// "Yes" GUI button then restores full health.
		player.usePlayerThirst = false;
		player.hitPoints = 5f;
		EngineHost.RunSeconds(3.5f);
		Assert.Equal(0f, player.hitPoints);
		EngineHost.ClickGUI("Yes");
		Assert.Equal(100f, player.hitPoints);
	}

	[Fact]
	public void LevelClockCountsDownStopsAndChecksTheTarget()
	{
		FPSPlayer player = LevelScene.Load("Level2", p =>
		{
			// Level2 uses index 1 of the target arrays, which is set here to 0:02 before the level
			// starts.
			TimeManager.Instance.m_MinutesToBeat[1] = 0;
			TimeManager.Instance.m_SecondsToBeat[1] = 2;
		});
		Text timer = UIInformationManager.Instance.m_TimerText;
		// The clock counts the target down: 0:01 in white at 1.5 s. Past the target it holds 0:00
		// in red instead of going negative.
		EngineHost.RunSeconds(1.5f);
		Assert.Equal("0:01", timer.text);
		Assert.Equal(Color.white, timer.color);
		EngineHost.RunSeconds(3f);
		Assert.Equal("0:00", timer.text);
		Assert.Equal(Color.red, timer.color);
		// After StopClock, two more seconds change nothing: elapsed time stays at 4 whole seconds
		// out of the 4.5 run.
		player.StopClock();
		EngineHost.RunSeconds(2f);
		Assert.Equal(4, player.GetSeconds());
		Assert.Equal(1, TimeManager.Instance.m_LevelIndex);

		// CompletedInTime compares the tested time with the target. 0:04 fails against 0:02 and
		// passes against 0:05, which FormatTimeRequire prints as "0:05".
		TimeManager.Instance.m_MinutesToTest = player.GetMinutes();
		TimeManager.Instance.m_SecondsToTest = player.GetSeconds();
		Assert.False(TimeManager.Instance.CompletedInTime());
		TimeManager.Instance.m_SecondsToBeat[1] = 5;
		Assert.True(TimeManager.Instance.CompletedInTime());
		Assert.Equal("0:05", TimeManager.FormatTimeRequire(1));
	}

	[Fact]
	public void AxesMoveAtTheWalkersSpeedsAndWallsBounce()
	{
		LevelScene.Load();
		// A full forward axis walks about 4 m in a second. Holding Sprint covers about 9 m more in
		// the next second (4 to 13). Releasing the axis stops the player without drifting past
		// 13.5.
		EngineHost.SetAxis("Vertical", 1f);
		EngineHost.RunSeconds(1f);
		Assert.InRange(Pos.z, 3.8f, 4.2f);
		EngineHost.SetButton("Sprint", true);
		EngineHost.RunSeconds(1f);
		Assert.InRange(Pos.z, 12.5f, 13.5f);
		EngineHost.SetButton("Sprint", false);
		EngineHost.SetAxis("Vertical", 0f);
		EngineHost.RunSeconds(0.5f);
		Assert.InRange(Pos.z, 12.5f, 13.5f);

		Joystick stick = UI.GamePlay.joystick;
		// Dragging the stick 200 px right of where it was pressed gives a full Horizontal of 1.
		// The player moves about 4 m along x in a second, and UIInputManager reports right as
		// held.
		stick.OnPointerDown(At(100f, 100f));
		stick.OnDrag(At(300f, 100f));
		Assert.Equal(1f, CrossPlatformInputManager.GetAxis("Horizontal"));
		EngineHost.RunSeconds(1f);
		Assert.InRange(Pos.x, 3.8f, 4.2f);
		Assert.True(UIInputManager.Instance.GetRight());

		// A solid wall 20 m wide is placed 3 m ahead, and the stick is dragged 200 px up. After
		// two seconds of pushing, the player rests 1.35 to 1.7 m short of the wall's centre, and
		// the bounce normal is Vector3.back.
		Transform wall = Box<BoxCollider>(Pos + new Vector3(0f, 1f, 3f), new Vector3(20f, 4f, 1f), null, true).transform;
		stick.OnDrag(At(100f, 300f));
		EngineHost.RunSeconds(2f);
		Assert.Equal(Vector3.back, Locator.Get<BounceEffect>().Normal);
		Assert.InRange(wall.position.z - Pos.z, 1.35f, 1.7f);
		// Releasing the stick zeroes the Vertical axis at once, without running a frame.
		stick.OnPointerUp(At(100f, 300f));
		Assert.Equal(0f, CrossPlatformInputManager.GetAxis("Vertical"));
	}

	[Fact]
	public void TouchControlsAndHudButtonsDriveThePlayer()
	{
		FPSPlayer player = LevelScene.Load();
		Assert.True(Object.FindObjectOfType<EventSystem>());
		UIInputManager input = UIInputManager.Instance;
		// A trigger box with an InputAxisScrollbar on Vertical. HandleInput(1) is full forward,
		// and with the run button held it moves the player about 9 m in a second.
		InputAxisScrollbar scrollbar = Box<InputAxisScrollbar>(Vector3.zero, Vector3.one, s => s.axis = "Vertical");
		input.m_RunButton.OnPointerDown(At(0f, 0f));
		scrollbar.HandleInput(1f);
		EngineHost.RunSeconds(1f);
		Assert.InRange(Pos.z, 8.5f, 9.5f);
		scrollbar.HandleInput(0.5f);
		input.m_RunButton.OnPointerUp(At(0f, 0f));

		// A jump rises above 1.5 within 0.3 s and is back at the ground height of 1 by 1.8 s.
		input.m_JumpButton.OnPointerDown(At(0f, 0f));
		EngineHost.RunSeconds(0.3f);
		Assert.True(Pos.y > 1.5f);
		EngineHost.RunSeconds(1.5f);
		Assert.Equal(1f, Pos.y, 2);
		// Fire and crouch stay down after pointer down, which shows one frame later as fireHold
		// and crouchState.
		input.m_FireButton.OnPointerDown(At(0f, 0f));
		input.m_CrouchButton.OnPointerDown(At(0f, 0f));
		EngineHost.RunFrames(1);
		Assert.True(player.InputComponent.fireHold && player.FPSWalkerComponent.crouchState);

		float yaw = player.transform.eulerAngles.y;
		// The camera drag starts at x 500 and moves 30 px per frame for ten frames, 300 px in all.
		// This must turn the yaw by 30 to 45 degrees, and DeltaAngle keeps a wrap past 360 from
		// spoiling the comparison.
		EngineHost.SetTouches(new Touch { position = new Vector2(500f, 300f) });
		input.m_MoveCamera.OnPointerDown(At(500f, 300f));
		for (int i = 1; i <= 10; i++)
		{
			EngineHost.SetTouches(new Touch { position = new Vector2(500f + 30f * i, 300f) });
			EngineHost.RunFrames(1);
		}
		Assert.InRange(Mathf.DeltaAngle(yaw, player.transform.eulerAngles.y), 30f, 45f);
		input.m_MoveCamera.OnPointerUp(At(800f, 300f));
		Assert.Equal(0f, input.GetLookX());
	}

	[Fact]
	public void LaddersAndLedgesLiftThePlayer()
	{
		FPSRigidBodyWalker walker = LevelScene.Load().FPSWalkerComponent;
		// The ladder box is 6 m tall from the floor and 20 m deep, so the player starts inside it.
		// Pushing forward climbs to about 3 m in half a second.
		Box<Ladder>(new Vector3(0f, 3f, 0f), new Vector3(2f, 6f, 20f));
		EngineHost.SetAxis("Vertical", 1f);
		EngineHost.RunSeconds(0.5f);
		Assert.True(walker.climbing);
		Assert.InRange(Pos.y, 2.6f, 3.4f);
		EngineHost.SetAxis("Vertical", 0f);
		// A second of strafing leaves the ladder and ends the climb. Another second lets the
		// player drop back to the floor height of 1.
		EngineHost.SetAxis("Horizontal", 1f);
		EngineHost.RunSeconds(1f);
		EngineHost.SetAxis("Horizontal", 0f);
		Assert.False(walker.climbing);
		EngineHost.RunSeconds(1f);
		Assert.Equal(1f, Pos.y, 2);

		Vector3 at = Pos;
		// A solid block 2 m high, centred level with the player's position, so its top is at at.y
		// + 1 and its near face is 2 m ahead. The edge trigger sits in front of that face, and the
		// activate trigger above the top points at it.
		Box<BoxCollider>(at + new Vector3(0f, 0f, 4f), new Vector3(4f, 2f, 4f), null, true);
		BoxCollider edge = Box<EdgeClimbTrigger>(at + new Vector3(0f, 0.5f, 1f), new Vector3(2f, 3f, 2f)).GetComponent<BoxCollider>();
		Box<EdgeClimbTriggerActivate>(at + new Vector3(0f, 2.5f, 4.5f), new Vector3(2f, 1f, 1f), a => a.triggerToActivate = edge);
		EngineHost.SetAxis("Vertical", 1f);
		// The edge climb starts within 0.4 s. By 0.8 s it is over, and the edge trigger is
		// switched off meanwhile.
		EngineHost.RunSeconds(0.4f);
		Assert.True(walker.climbing);
		EngineHost.RunSeconds(0.4f);
		Assert.False(walker.climbing || edge.enabled);
		EngineHost.RunSeconds(1.3f);
		EngineHost.SetAxis("Vertical", 0f);
		EngineHost.RunSeconds(0.3f);
		// Once the player is grounded on top, the edge trigger is enabled again. Pos.y is at.y +
		// 2: the top at at.y + 1, plus the 1 m the player sits above what it stands on.
		Assert.True(walker.grounded && edge.enabled);
		Assert.Equal(at.y + 2f, Pos.y, 2);
	}

	[Fact]
	public void HookPullsTowardCanStepWhileHeld()
	{
		LineRenderer line = null;
		FPSPlayer player = LevelScene.Load("Level1", p =>
		{
			// The hook is set up in the level callback. Its clip is 132300 mono samples at 44100
			// Hz, which is three seconds long.
			Hook hook = p.gameObject.AddComponent<Hook>();
			hook.cam = Camera.main.transform;
			hook.speed = 20f;
			hook.LR = line = Scenes.Create("HookLine").AddComponent<LineRenderer>();
			hook.smoke = Scenes.Create("Smoke");
			hook.hook_sound = AudioClip.Create("Hook", 132300, 1, 44100, false);
		});
		// The hook target is a solid block tagged CanStep, 20 m straight ahead.
		Box<BoxCollider>(new Vector3(0f, 2f, 20f), new Vector3(4f, 4f, 4f), b => b.tag = "CanStep", true);
		EngineHost.RunFrames(1);
		EventTrigger[] button = GameObject.Find("hook_button").GetComponents<EventTrigger>();
		// Every EventTrigger on hook_button gets the pointer down, and later the pointer up.
		foreach (EventTrigger trigger in button)
			trigger.OnPointerDown(At(0f, 0f));
		EngineHost.RunSeconds(1f);
		// After a second, the line is drawn, the rigidbody is kinematic and the player is partway
		// there. The sound plays once through Unity's one-shot playback, whose temporary source is
		// named "One shot audio".
		Assert.True(line.enabled && player.GetComponent<Rigidbody>().isKinematic);
		Assert.InRange(Pos.z, 5f, 18f);
		Assert.Single(Object.FindObjectsOfType<AudioSource>(), a => a.name == "One shot audio");
		// A second block is placed to the right and the camera turned to face it. The player keeps
		// moving along z with x near 0, so the pull holds its first target while the button is
		// held.
		Box<BoxCollider>(new Vector3(20f, 2f, Pos.z), new Vector3(4f, 4f, 4f), null, true);
		Camera.main.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
		float z = Pos.z;
		EngineHost.RunSeconds(0.2f);
		Assert.True(Pos.z > z && Mathf.Abs(Pos.x) < 0.1f);
		foreach (EventTrigger trigger in button)
			trigger.OnPointerUp(At(0f, 0f));
		// Releasing the button hides the line and hands the rigidbody back to physics.
		Assert.False(line.enabled || player.GetComponent<Rigidbody>().isKinematic);
	}

	[Fact]
	public void ElevatorsAndPlatformsCarryThePlayer()
	{
		FPSPlayer player = LevelScene.Load();
		// The lift runs from y -0.5 toward PointB at y -6 at speed 0.05, with the player placed on
		// top.
		Transform low = Scenes.Create("PointB").transform;
		low.position = new Vector3(150f, -6f, 0f);
		MovingElevator lift = Box<MovingElevator>(new Vector3(150f, -0.5f, 0f), new Vector3(4f, 1f, 4f), e =>
		{
			e.pointB = low;
			e.speed = 0.05f;
		}, true);
		player.transform.position = new Vector3(150f, 1f, 0f);
		EngineHost.RunSeconds(1f);
		Assert.True(lift.transform.position.y < -2f);
		// After a second, the player has ridden the lift down and sits 1.45 to 1.65 above its
		// centre: 0.5 up to its top, plus the 1 m offset.
		Assert.InRange(Pos.y - lift.transform.position.y, 1.45f, 1.65f);

		// The deck shuttles along z between -10 and 10, and the player starts 1.5 above its
		// centre.
		Transform a = Scenes.Create("PointA").transform, b = Scenes.Create("PointB").transform;
		a.position = new Vector3(-150f, 0f, -10f);
		b.position = new Vector3(-150f, 0f, 10f);
		Vector3 start = new Vector3(-150f, -0.5f, 0f);
		MovingPlatform deck = Box<MovingPlatform>(start, new Vector3(6f, 1f, 6f), m =>
		{
			m.pointA = a;
			m.pointB = b;
			m.speed = 0.02f;
		}, true);
		player.transform.position = start + new Vector3(0f, 1.5f, 0f);
		EngineHost.RunSeconds(1f);
		Vector3 moved = deck.transform.position - start;
		Assert.True(moved.z > 1f);
		// The deck has moved more than 1 m, and the player's own displacement must match the
		// deck's within 0.15.
		Assert.True((Pos - start - new Vector3(0f, 1.5f, 0f) - moved).magnitude < 0.15f);
	}

	[Fact]
	public void DamageHealAndLeanVolumesChangeHealth()
	{
		FPSPlayer player = LevelScene.Load();
		// The zone hits for 10 on entry (90 after two frames) and again after its one-second delay
		// (80).
		DamageZone zone = Box<DamageZone>(Pos, new Vector3(3f, 3f, 3f), z =>
		{
			z.damage = 10f;
			z.delay = 1f;
		});
		EngineHost.RunFrames(2);
		Assert.Equal(90f, player.hitPoints);
		EngineHost.RunSeconds(1.1f);
		Assert.Equal("HP: 80", Health.text);
		Object.Destroy(zone.gameObject);

		// Healing 5 every 0.1 s up to the limit of 15 takes health from 80 to 95. The zone then
		// removes itself, so heal compares false.
		HealZone heal = Box<HealZone>(Pos, new Vector3(3f, 3f, 3f), h =>
		{
			h.heal = 5f;
			h.delay = 0.1f;
			h.limit = 15f;
		});
		EngineHost.RunSeconds(1f);
		Assert.Equal(95f, player.hitPoints);
		Assert.False(heal);

		LeanColliderDamage lean = Box<LeanColliderDamage>(Pos, Vector3.one);
		EngineHost.RunFrames(1);
		// The damage reaches the player with the fraction dropped: 12.7 costs 12, taking health
		// from 95 to 83.
		lean.ApplyDamage(12.7f);
		Assert.Equal(83f, player.hitPoints);

		// With a limit of 10 and removeAfterUse off, this zone heals 83 to 93 and stays. After a
		// 20 hit it gives nothing more, so health stays at 73.
		Box<HealZone>(Pos, new Vector3(3f, 3f, 3f), h =>
		{
			h.heal = 5f;
			h.delay = 0.1f;
			h.limit = 10f;
			h.removeAfterUse = false;
		});
		EngineHost.RunSeconds(1f);
		Assert.Equal(93f, player.hitPoints);
		player.ApplyDamage(20);
		EngineHost.RunFrames(2);
		Assert.Equal(73f, player.hitPoints);
	}

	[Fact]
	public void DeathVolumesKillOrCatchTheFall()
	{
		FPSPlayer player = LevelScene.Load();
		// A solid crate falls from 4 m into the instant-death box and is destroyed within 0.8 s.
		Rigidbody crate = Box<Rigidbody>(new Vector3(10f, 4f, 0f), Vector3.one, null, true);
		Box<InstantDeathCollider>(new Vector3(10f, 1f, 0f), new Vector3(3f, 2f, 3f));
		EngineHost.RunSeconds(0.8f);
		Assert.False(crate);
		// The crush leaves hit points at exactly -101 and opens save-me. SaveLife waits 35 frames,
		// since a press 10 frames after death is ignored in the revive test.
		ElevatorCrushCollider crush = Box<ElevatorCrushCollider>(Pos, new Vector3(3f, 3f, 3f));
		EngineHost.RunFrames(2);
		Assert.Equal(-101f, player.hitPoints);
		Assert.True(UI.saveMe.gameObject.activeSelf);
		EngineHost.RunFrames(35);
		UI.m_SaveLifeButton.SaveLife();
		Object.Destroy(crush.gameObject);
		EngineHost.RunSeconds(3.5f);

		// A Death volume flags the save as a fall. Although the player is moved to (30, 1, 30),
		// the revive puts them back at x and z 0.
		Box<Death>(Pos, new Vector3(3f, 3f, 3f));
		EngineHost.RunFrames(2);
		Assert.True(UI.saveMe.gameObject.activeSelf && UI.m_SaveLifeButton.m_FellDown);
		player.transform.position = new Vector3(30f, 1f, 30f);
		EngineHost.RunFrames(35);
		UI.m_SaveLifeButton.SaveLife();
		EngineHost.RunFrames(3);
		Assert.Equal(Vector2.zero, new Vector2(Pos.x, Pos.z));

		EngineHost.RunSeconds(3.5f);
		// KillOnExit does nothing while the player stays inside; walking out for a second opens
		// save-me.
		Box<KillOnExit>(Pos, new Vector3(3f, 3f, 3f));
		EngineHost.RunFrames(2);
		Assert.False(UI.saveMe.gameObject.activeSelf);
		EngineHost.SetAxis("Vertical", 1f);
		EngineHost.RunSeconds(1f);
		Assert.True(UI.saveMe.gameObject.activeSelf);
	}

	[Fact]
	public void SaveMePausesCountsAndDeclinesByItself()
	{
		// A 150 hit freezes time and records one death in PlayerPrefs.
		LevelScene.Load().ApplyDamage(150);
		EngineHost.RunFrames(1);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(1, PlayerPrefs.GetInt("Deaths"));
		Text label = UI.saveMe.transform.Find("SelfDestructLabel").GetComponent<Text>();
		Assert.Equal("This message will self-destruct in 15 Seconds", label.text);
		// With timeScale at 0, the countdown still advances as frames run. After 450 frames (30 ×
		// 15) Level1 is still loaded, and 60 more move to LevelSelect with time restored.
		EngineHost.RunFrames(30 * 15);
		Assert.Equal("Level1", SceneManager.GetActiveScene().name);
		EngineHost.RunFrames(60);
		Assert.Equal("LevelSelect", SceneManager.GetActiveScene().name);
		Assert.False(UI.saveMe.gameObject.activeSelf);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void SaveLifeRevivesWithShieldAfterTheAd()
	{
		FPSPlayer player = LevelScene.Load();
		player.ApplyDamage(150);
		EngineHost.RunFrames(10);
		// Clears the save button's launchController field by name before the first press.
		Scenes.Set(UI.m_SaveLifeButton, "launchController", null);
		Button save = UI.saveMe.transform.Find("SaveButton").GetComponent<Button>();
		// A press 10 frames after death leaves the panel open. After 25 more frames, the same
		// press revives at full health with the shield on, and counts one ad and one DVWTotal.
		save.onClick.Invoke();
		Assert.True(UI.saveMe.gameObject.activeSelf);
		EngineHost.RunFrames(25);
		save.onClick.Invoke();
		Assert.False(UI.saveMe.gameObject.activeSelf);
		Assert.Equal("HP: 100", Health.text);
		Assert.True(player.invencibilityActive && UI.invulnerabilityPanel.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1, UI.AdsCount);
		Assert.Equal(1, PlayerPrefs.GetInt("DVWTotal"));

		// Four seconds pass before the next hit. With NoAds set, the panel reads "Continue for
		// free!", and reviving raises AdsCount to 2 while DVWTotal stays at 1.
		EngineHost.RunSeconds(4f);
		Locator.Get<LaunchController>().NoAds = true;
		player.ApplyDamage(150);
		Assert.Equal("Continue for free!", UI.saveMe.transform.Find("SaveText").GetComponent<Text>().text);
		EngineHost.RunFrames(35);
		save.onClick.Invoke();
		Assert.Equal(100f, player.hitPoints);
		Assert.Equal(2, UI.AdsCount);
		Assert.Equal(1, PlayerPrefs.GetInt("DVWTotal"));
	}

	[Fact]
	public void DecliningWithPowerUpsReloadsWithoutThem()
	{
		FPSPlayer player = LevelScene.Load();
		// Dying with armour and choosing NoThanks reloads the level without it. PowerUp.armor and
		// the armorBonus preference both end at 0.
		PowerUp.armor = 1;
		player.ApplyDamage(150);
		EngineHost.RunFrames(35);
		UI.saveMe.transform.Find("NoThanksButton").GetComponent<Button>().onClick.Invoke();
		EngineHost.RunFrames(2);
		Assert.False(player);
		Assert.Equal(100f, Locator.Get<FPSPlayer>().hitPoints);
		Assert.Equal(0, PowerUp.armor);
		Assert.Equal(0, PlayerPrefs.GetInt("armorBonus"));
	}

	[Fact]
	public void HudSwitchesWeaponsAndScalesTexts()
	{
		FPSPlayer player = LevelScene.Load();
		Tap(UIInputManager.Instance.m_RightSwapButton);
		Assert.Equal(WeaponID.Machete, player.weaponManager.currentWeaponID);
		Tap(UIInputManager.Instance.m_LeftSwapButton);
		Assert.Equal(WeaponID.Unarmed, player.weaponManager.currentWeaponID);
		Assert.Equal("HP: 100", Health.text);
		// The health font size is 14 × 46 / 10 in integer arithmetic, which is 64.
		Assert.Equal(14 * 46 / 10, Health.fontSize);
		Assert.False(UIInformationManager.Instance.SkipTutorialButton.activeSelf);
		// Stamina of 30 out of 100 gives a bar value of 0.3.
		FPSUI.instance.SetStamina(30f, 100f);
		Assert.Equal(0.3f, UI.m_StaminaBar.value, 3);
	}

	/// <summary>
	/// Creates a named, active object under parent at a world position; the radar setup finds
	/// NPCVehicles by this name.
	/// </summary>
	static void Add(string name, Transform parent, Vector3 at)
	{
		GameObject go = Scenes.Create(name, parent);
		go.transform.position = at;
		go.SetActive(true);
	}

	[Fact]
	public void RadarBlipsEnemiesVehiclesAndHeights()
	{
		LevelScene.Load("Level1", p =>
		{
			// The targets are children of the enemy manager and of NPCVehicles, added in the level
			// callback.
			Transform enemies = Locator.Get<EnemyManager>().transform;
			Add("Soldier", enemies, new Vector3(10f, 1f, 0f));
			Add("Sniper", enemies, new Vector3(0f, 12f, 20f));
			Add("NPCVehicles", null, Vector3.zero);
			Add("Tank", GameObject.Find("NPCVehicles").transform, new Vector3(0f, 1f, -30f));
		});
		Transform radar = Object.FindObjectOfType<NewRadarScript>().transform;
		EngineHost.RunSeconds(2f);
		// There is one blip per target, in the order they were added: soldier, sniper, tank.
		Assert.Equal(3, radar.childCount);
		Transform soldier = radar.GetChild(0), sniper = radar.GetChild(1), tank = radar.GetChild(2);
		// The soldier 10 m to the side gives a blip at (10, 0, 0), so height is dropped. The
		// tank's blip has twice the soldier's scale and is red.
		Assert.Equal(new Vector3(10f, 0f, 0f), soldier.localPosition);
		Assert.Equal(0.05f, soldier.localScale.x, 3);
		Assert.Equal(0.1f, tank.localScale.x, 3);
		Assert.Equal(Color.red, tank.GetComponent<Image>().color);
		Assert.True(soldier.GetComponent<Image>().enabled);
		// The sniper is 11 m above the player, so its blip image is hidden and an UpArrow child
		// shows instead.
		Assert.False(sniper.GetComponent<Image>().enabled);
		Assert.Equal("UpArrow", sniper.GetChild(0).GetComponent<Image>().sprite.name);
		Assert.True(sniper.GetChild(0).gameObject.activeSelf);

		// Turning the FPS camera to 90 degrees of yaw turns the radar 90 degrees about z.
		GameObject.Find("FPS Camera").transform.rotation = Quaternion.Euler(0f, 90f, 0f);
		EngineHost.RunFrames(2);
		Assert.Equal(90f, radar.eulerAngles.z, 1);
	}

	[Fact]
	public void PauseMenuShowsMissionAndResumesWithPick()
	{
		FPSPlayer player = LevelScene.Load();
		// Pausing 2.5 s into the 2:30 target leaves 147.5 s, which is shown as 2:28.
		EngineHost.RunSeconds(2.5f);
		UIButton button = UIInputManager.Instance.m_PauseButton;
		// The pause button is driven as a player would drive it: pointer down, click, two frames,
		// pointer up.
		button.OnPointerDown(At(0f, 0f));
		button.GetComponent<Button>().onClick.Invoke();
		EngineHost.RunFrames(2);
		button.OnPointerUp(At(0f, 0f));
		PauseManager pause = Object.FindObjectOfType<PauseManager>();
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("2:28", pause.m_TimeText.text);
		Assert.Equal("Finish mission within 2:30 to win", pause.m_MissionText.text);
		Assert.Equal("ShotgunLocked", pause.m_MissionRewardImage.sprite.name);
		Assert.Contains(pause.m_OtherGameNameField.text, new[] { "Other Game 1", "Other Game 2" });
		Assert.Equal("Unarmed", pause.m_WeaponName.text);
		// Two steps right from Unarmed reach the M1911, showing 8/32, with Unarmed as the right
		// neighbour.
		pause.RightWeaponButton();
		pause.RightWeaponButton();
		Assert.Equal("M1911", pause.m_WeaponName.text);
		Assert.Equal("8/32", pause.MidWeapon.WeaponAmmo.text);
		Assert.Equal("Unarmed", pause.RightWeapon.WeaponImg.sprite.name);
		// Closing restores time, and half a second later the chosen weapon is selected.
		pause.ClosePauseCanvas();
		Assert.Equal(1f, Time.timeScale);
		EngineHost.RunSeconds(0.5f);
		Assert.Equal(WeaponID.M1911, player.weaponManager.currentWeaponID);

		pause.gameObject.SetActive(true);
		// Events are cleared first, so only this click's analytics are checked.
		Analytics.Events.Clear();
		pause.OpenOtherGameLink();
		Assert.Contains(Analytics.Events, e => e.Key == "ClickOtherGame");
		pause.RestartLevel();
		EngineHost.RunFrames(10);
		Assert.False(player);
		Assert.True(Locator.Get<FPSPlayer>());
	}

	[Fact]
	public void ThirdPersonSampleWalksPunchesAndKicks()
	{
		Add("CamPos", null, new Vector3(0f, 3f, -5f));
		// The camera starts at (0, 10, -20) next to a CamPos object at (0, 3, -5). After a second
		// of walking, it must be below y 5.
		Transform view = Box<ThirdPersonCamera>(new Vector3(0f, 10f, -20f), Vector3.one, c => c.tag = "MainCamera").transform;
		view.gameObject.AddComponent<Camera>();
		GameObject body = Scenes.Create("Character");
		Animator animator = body.AddComponent<Animator>();
		body.AddComponent<CapsuleCollider>();
		body.AddComponent<PlayerCharacterController>();
		Collider[] limbs = new Collider[4];
		for (int i = 0; i < 4; i++)
		{
			// Box runs the lambda before the loop moves on, so each limb gets the current i as its
			// type even though the lambda captures the loop variable.
			limbs[i] = Box<AttackLimb>(Vector3.zero, Vector3.one, l => l.type = (eAttackLimb)i).GetComponent<Collider>();
			limbs[i].transform.SetParent(body.transform);
		}
		body.SetActive(true);
		animator.Play("Idle");
		EngineHost.RunFrames(1);
		Assert.DoesNotContain(limbs, l => l.enabled);

		EngineHost.SetAxis("Horizontal", 1f);
		EngineHost.RunSeconds(1f);
		EngineHost.SetAxis("Horizontal", 0f);
		// A full Horizontal axis sets RawSpeed to 1 and turns the body to face +x.
		Assert.Equal(1f, animator.GetFloat("RawSpeed"));
		Assert.True(animator.GetFloat("VelocityX") > 0.9f && body.transform.forward.x > 0.9f);
		Assert.True(view.position.y < 5f);

		Press("Fire1");
		// Fire1 sets Punch and enables exactly one of limbs 0 and 1. Passing through Combat.Punch
		// back to Idle clears Punch and disables the limbs again. Fire2 does the same for Kick
		// with limbs 2 and 3.
		Assert.True(animator.GetBool("Punch") && limbs[0].enabled ^ limbs[1].enabled);
		animator.Play("Combat.Punch");
		EngineHost.RunFrames(2);
		animator.Play("Idle");
		EngineHost.RunFrames(2);
		Assert.False(animator.GetBool("Punch"));
		Assert.DoesNotContain(limbs, l => l.enabled);
		Press("Fire2");
		Assert.True(animator.GetBool("Kick") && limbs[2].enabled ^ limbs[3].enabled);
	}
}
