// What the Tutorial scene holds for the tutorial tests, created when it loads: the player (LevelScene's),
// the level props hidden while the tutorial runs, the gun on its stand, two standing enemies, the hint canvas
// with its faders, arrows and end animation, and the TutorialManager joining them; parts are kept by name.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TutorialScene : SceneParts
{
	public TutorialScene()
	{
		SceneManager.sceneLoaded += (scene, mode) =>
		{
			if (scene.name == "Tutorial")
				Build();
		};
	}

	// A hint that fades its text out, then hides.
	TextOrImageFader Hint(string name, Transform parent)
	{
		GameObject go = Scenes.Create(name, parent);
		TextOrImageFader fader = go.AddComponent<TextOrImageFader>();
		fader.FadeSpeed = 2f;
		fader.m_Texts = new[] { Part<Text>(name + "Text", go.transform) };
		fader.m_Images = new Image[0];
		m_Parts[name] = fader;
		return fader;
	}

	// An enemy that stands until it dies; its state machine then removes it.
	Stats Enemy(string name, Vector3 position, Transform parent)
	{
		GameObject go = Scenes.Create(name, parent);
		go.transform.position = position;
		go.AddComponent<BoxCollider>().size = new Vector3(1f, 2f, 1f);
		go.AddComponent<NavMeshAgent>();
		Stats stats = go.AddComponent<Stats>();
		stats.MaxHealth = 30f;
		Part<Animator>(name + "Model", go.transform);
		Enemy enemy = go.AddComponent<Enemy>();
		EnemyStateMachine machine = go.AddComponent<EnemyStateMachine>();
		Scenes.Set(machine, "enemy", enemy);
		machine.enter = true;
		go.SetActive(true);
		m_Parts[name] = stats;
		return stats;
	}

	void Build()
	{
		LevelScene.Build();
		GameObject root = Scenes.Create("Tutorial");
		Transform t = root.transform;

		// The gun on its stand, shown from the movement stage on.
		WeaponPickupC17 gun = Part<WeaponPickupC17>("TutorialGun", t, false);
		gun.weaponID = WeaponID.M1911;
		gun.transform.position = new Vector3(0f, 1f, 6f);
		gun.gameObject.layer = 2;
		BoxCollider gunCollider = gun.gameObject.AddComponent<BoxCollider>();
		gunCollider.isTrigger = true;
		gunCollider.size = new Vector3(2f, 2f, 2f);
		Stats[] enemies = { Enemy("Enemy1", new Vector3(0f, 1f, 12f), t), Enemy("Enemy2", new Vector3(0f, 1f, 16f), t) };

		Transform canvas = Part<Canvas>("TutorialCanvas", t, false).transform;
		TextOrImageFader look = Hint("LookTutorial", canvas);
		TextOrImageFader move = Hint("MovementTutorial", canvas);
		TutorialArrow gunArrow = Part<TutorialArrow>("GunArrow", t, false);
		gunArrow.transform.position = new Vector3(0f, 3f, 4f);
		gunArrow.ObjectsToPointAt = new[] { gun.transform };
		TutorialArrow enemyArrow = Part<TutorialArrow>("EnemyArrow", t, false);
		enemyArrow.transform.position = new Vector3(4f, 1f, 14f);
		enemyArrow.ObjectsToPointAt = Array.ConvertAll(enemies, e => e.transform);
		Image end = Part<Image>("EndTutorial", canvas, false);
		end.gameObject.AddComponent<Animator>();
		m_Parts["EndAnimation"] = end.gameObject.AddComponent<UIEndTutorialAnimation>();

		TutorialManager manager = Part<TutorialManager>("TutorialManager", t);
		manager.OriginalDeactivate = new[] { Obj("LevelProps", t) };
		manager.enemies = enemies;
		manager.TutorialCanvas = canvas.gameObject;
		manager.TutorialGun = gun.gameObject;
		manager.LookTutorial = look;
		manager.MovementTutorial = move;
		manager.GrabWeaponTutorial = new[] { gun.gameObject, gunArrow.gameObject, Obj("GrabWeaponText", canvas, false) };
		manager.ShootTutorial = new[] { enemyArrow.gameObject, Obj("ShootText", canvas, false) };
		manager.EndTutorialObj = end;
		root.SetActive(true);
	}
}
