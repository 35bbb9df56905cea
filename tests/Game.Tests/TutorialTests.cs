// The tutorial (issue 11): its stages from the menu to level select, skipping, and the objective arrow,
// in the Tutorial scene as TutorialScene builds it around LevelScene's player and the launch scene's HUD.
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test builds a fresh TutorialScene, whose constructor hooks scene loading, so the tutorial
/// parts are created whenever the "Tutorial" scene loads.
/// </summary>
public class TutorialTests : GameTest
{
	readonly TutorialScene m_Scene;

	public TutorialTests()
	{
		m_Scene = new TutorialScene();
		// Cleared so that Sent lists only this test's events.
		Analytics.Events.Clear();
		// The back button's popup stack is static: popups of earlier tests must not take the Back press.
		((IList)typeof(BackButton).GetField("popup", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
		// The launch scene runs first and supplies the HUD and managers the tutorial uses.
		EngineHost.Start(typeof(LaunchController).Assembly);
		EngineHost.RunFrames(1);
	}

	static string Scene => SceneManager.GetActiveScene().name;
	static UIGamePlay Hud => Locator.Get<UIManager>().GamePlay;
	static PointerEventData At(float x, float y) => new PointerEventData(null) { position = new Vector2(x, y) };

	/// <summary>
	/// Keys of the recorded analytics events that contain "Tutorial", in the order they were sent.
	/// </summary>
	static string[] Sent()
	{
		return Analytics.Events.Select(e => e.Key).Where(k => k.Contains("Tutorial")).ToArray();
	}

	/// <summary>
	/// Sends pointer-down then pointer-up, as a real press does.
	/// </summary>
	static void Tap(UIButton button)
	{
		button.OnPointerDown(At(0f, 0f));
		button.OnPointerUp(At(0f, 0f));
	}

	// The menu, then its Tutorial button and the loading screen.
	static TutorialManager FromMenu()
	{
		EngineHost.LoadScene("Menu");
		EngineHost.RunFrames(1);
		Tap(GameObject.Find("TutorialButton").GetComponent<UIButton>());
		// One second for the loading screen, then one frame for the loaded scene's objects to
		// start.
		EngineHost.RunSeconds(1f);
		EngineHost.RunFrames(1);
		Assert.Equal("Tutorial", Scene);
		return Locator.Get<TutorialManager>();
	}

	// A finger dragged across the camera touch area, turning the view.
	static void Look(float dx)
	{
		// Ten frames, each moving the touch a further dx, so Look(30) drags 300 pixels right; the
		// touches are cleared afterwards.
		UIMovementTouch touch = UIInputManager.Instance.m_MoveCamera;
		EngineHost.SetTouches(new Touch { position = new Vector2(500f, 300f) });
		touch.OnPointerDown(At(500f, 300f));
		for (int i = 1; i <= 10; i++)
		{
			EngineHost.SetTouches(new Touch { position = new Vector2(500f + dx * i, 300f) });
			EngineHost.RunFrames(1);
		}
		touch.OnPointerUp(At(500f + dx * 10f, 300f));
		EngineHost.SetTouches();
	}

	[Fact]
	public void TheStagesLeadFromLookingAroundToTheEnemiesAndOnToLevelSelect()
	{
		TutorialManager tutorial = FromMenu();
		Assert.Equal(new[] { "TutorialStarted" }, Sent());
		Assert.True(m_Scene.Get<TextOrImageFader>("LookTutorial").gameObject.activeSelf);
		Assert.False(Hud.joystick.gameObject.activeSelf || Hud.firePanel.activeSelf || Hud.crosshairs.gameObject.activeSelf);
		Assert.True(UIInformationManager.Instance.SkipTutorialButton.activeInHierarchy);
		Assert.False(m_Scene.Get<Transform>("LevelProps").gameObject.activeSelf);

		// After the 3.2-second wait, turning the view both ways ends the look stage.
		EngineHost.RunSeconds(3.2f);
		Look(30f);
		Look(-30f);
		EngineHost.RunSeconds(1f);
		Assert.False(m_Scene.Get<TextOrImageFader>("LookTutorial").gameObject.activeSelf);
		Assert.True(m_Scene.Get<TextOrImageFader>("MovementTutorial").gameObject.activeSelf);
		Assert.True(Hud.joystick.gameObject.activeSelf);
		// The control of the current stage is tinted red and turns white once its stage is done.
		Assert.Equal(Color.red, Hud.joystick.GetComponentInChildren<Image>().color);

		EngineHost.RunSeconds(3f);
		Hud.joystick.OnPointerDown(At(100f, 100f));
		Hud.joystick.OnDrag(At(100f, 300f));
		EngineHost.RunSeconds(1f);
		Assert.True(m_Scene.Get<WeaponPickupC17>("TutorialGun").gameObject.activeSelf);
		Assert.Equal(Color.white, Hud.joystick.GetComponentInChildren<Image>().color);
		EngineHost.RunSeconds(1f);
		Hud.joystick.OnPointerUp(At(100f, 300f));
		// Picking the gun up destroys its pickup, so Unity's null check on it fails.
		Assert.False(m_Scene.Get<WeaponPickupC17>("TutorialGun"));
		EngineHost.RunSeconds(4f);
		Assert.Equal(WeaponID.M1911, Locator.Get<PlayerWeapons>().currentWeaponID);
		Assert.True(Hud.firePanel.activeSelf && Hud.crosshairs.gameObject.activeSelf);
		Assert.False(m_Scene.Get<TutorialArrow>("GunArrow").gameObject.activeSelf);
		Assert.Equal(Color.red, Hud.fireButtonImage.color);

		// Holding fire for three seconds kills both 30-health enemies, which ends the tutorial.
		UIInputManager.Instance.m_FireButton.OnPointerDown(At(0f, 0f));
		EngineHost.RunSeconds(3f);
		UIInputManager.Instance.m_FireButton.OnPointerUp(At(0f, 0f));
		Assert.False(m_Scene.Get<Stats>("Enemy1") || m_Scene.Get<Stats>("Enemy2"));
		Assert.True(tutorial.EndTutorialObj.gameObject.activeSelf);
		Assert.True(Data.FinishedTutorial());
		Assert.Equal(Color.white, Hud.fireButtonImage.color);

		// The end animation's event.
		m_Scene.Get<UIEndTutorialAnimation>("EndAnimation").Ended();
		EngineHost.RunSeconds(1f);
		Assert.Equal("LevelSelect", Scene);
		Assert.Equal(new[] { "TutorialStarted", "TutorialFinished" }, Sent());
		// Finishing once marks the tutorial as replayed, so the next start sends
		// "ReplayingTutorial".
		Assert.True(Data.ReplayingTutorial());

		FromMenu();
		Assert.Equal(new[] { "TutorialStarted", "TutorialFinished", "ReplayingTutorial" }, Sent());
	}

	[Fact]
	public void SkipGoesOnToLevelSelectOrWhenReplayingToTheMenuAndBackSkipsToTheMenu()
	{
		FromMenu();
		// Skipping on a first run enables the whole HUD and goes on to level select; when
		// replaying, as after this, it returns to the menu.
		UIInformationManager.Instance.SkipTutorialButton.GetComponent<Button>().onClick.Invoke();
		Assert.True(Hud.joystick.gameObject.activeSelf && Hud.firePanel.activeSelf && Hud.pauseButtonGameObject.activeSelf);
		Assert.False(m_Scene.Get<TextOrImageFader>("LookTutorial").gameObject.activeSelf);
		EngineHost.RunSeconds(1f);
		Assert.Equal("LevelSelect", Scene);
		Assert.True(Data.ReplayingTutorial());

		FromMenu();
		UIInformationManager.Instance.SkipTutorialButton.GetComponent<Button>().onClick.Invoke();
		EngineHost.RunSeconds(1f);
		Assert.Equal("Menu", Scene);

		FromMenu();
		// Escape held for one frame skips to the menu and restores the pause button.
		EngineHost.SetKey(KeyCode.Escape, true);
		EngineHost.RunFrames(1);
		EngineHost.SetKey(KeyCode.Escape, false);
		EngineHost.RunFrames(1);
		Assert.Equal("Menu", Scene);
		Assert.True(Hud.pauseButtonGameObject.activeSelf);
		Assert.Equal(new[] { "TutorialStarted", "TutorialSkipped", "TutorialStarted", "TutorialSkipped", "TutorialStarted", "TutorialSkipped" }, Sent());
	}

	[Fact]
	public void TheArrowPointsAtEachEnemyInTurnAndHidesAfterTheLast()
	{
		// Loaded directly, without the menu flow, and the arrow is switched on by hand.
		EngineHost.LoadScene("Tutorial");
		TutorialArrow arrow = m_Scene.Get<TutorialArrow>("EnemyArrow");
		arrow.gameObject.SetActive(true);
		EngineHost.RunFrames(1);
		foreach (string name in new[] { "Enemy1", "Enemy2" })
		{
			Transform enemy = m_Scene.Get<Stats>(name).transform;
			// The arrow must face each living enemy to within one degree, in order.
			Assert.True(Vector3.Angle(arrow.transform.forward, enemy.position - arrow.transform.position) < 1f);
			// 100 damage exceeds the 30 maximum health, and four frames give the state machine
			// time to remove the enemy.
			enemy.GetComponent<Stats>().Damage(100f, Vector3.forward, enemy.position);
			EngineHost.RunFrames(4);
			Assert.False(enemy);
		}
		Assert.False(arrow.gameObject.activeSelf);
	}
}
