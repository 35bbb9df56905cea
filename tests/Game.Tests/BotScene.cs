// The QA bot's test scene: a loopback log server for its URL fields, and a level holding the bot's
// "PlayerAIPersistent" object and the UI hierarchy it looks up.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

// An HTTP server on 127.0.0.1 that keeps what is posted to it; it takes at most 100 requests and waits
// at most 10 s (real time) for any one.
public sealed class LogServer : IDisposable
{
	public sealed class Request
	{
		public string Path;
		public string Query;
		public string ContentType;
		public byte[] Body;
		public NameValueCollection Form;
	}

	readonly HttpListener m_Listener = new HttpListener();
	readonly List<Request> m_Requests = new List<Request>();
	public readonly string Url;

	public LogServer()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		Url = "http://127.0.0.1:" + port + "/";
		m_Listener.Prefixes.Add(Url);
		m_Listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	void Serve()
	{
		try
		{
			for (int i = 0; i < 100; i++)
			{
				HttpListenerContext context = m_Listener.GetContext();
				MemoryStream body = new MemoryStream();
				context.Request.InputStream.CopyTo(body);
				Request r = new Request { Path = context.Request.Url.AbsolutePath, Query = context.Request.Url.Query, ContentType = context.Request.ContentType, Body = body.ToArray() };
				r.Form = r.ContentType != null && r.ContentType.StartsWith("application/x-www-form-urlencoded") ? HttpUtility.ParseQueryString(Encoding.UTF8.GetString(r.Body)) : new NameValueCollection();
				lock (m_Requests)
					m_Requests.Add(r);
				byte[] reply = Encoding.UTF8.GetBytes("ok");
				context.Response.OutputStream.Write(reply, 0, reply.Length);
				context.Response.Close();
			}
		}
		catch (HttpListenerException)
		{
		}
		catch (ObjectDisposedException)
		{
		}
	}

	public List<Request> Requests
	{
		get
		{
			lock (m_Requests)
				return new List<Request>(m_Requests);
		}
	}

	// Runs frames until a request to the path has arrived and its reply has had time to be read.
	public Request Wait(string path, Func<Request, bool> match = null)
	{
		DateTime until = DateTime.UtcNow.AddSeconds(10);
		while (DateTime.UtcNow < until)
		{
			Request found = Requests.Find(r => r.Path == path && (match == null || match(r)));
			if (found != null)
			{
				Thread.Sleep(20);
				EngineHost.RunFrames(2);
				return found;
			}
			Thread.Sleep(2);
			EngineHost.RunFrames(1);
		}
		return null;
	}

	public void Dispose()
	{
		m_Listener.Close();
	}
}

public static class BotScene
{
	// Starts the game and loads Level1 with the bot on its player, the bot's URL fields pointing at the
	// server, and what build adds (enemies, pickups); the level holds the bot's "PlayerAIPersistent" object
	// when persistent. Runs one frame.
	public static AIPlayer Load(LogServer server, Action build = null, bool persistent = true)
	{
		SceneManager.sceneLoaded += (scene, mode) =>
		{
			if (!SceneManagement.IsLevel)
				return;
			Build(server, persistent);
			build?.Invoke();
		};
		EngineHost.Start(typeof(AIPlayer).Assembly);
		ArrangeUI();
		EngineHost.LoadScene("Level1");
		EngineHost.RunFrames(1);
		return Object.FindObjectOfType<AIPlayer>();
	}

	static void Build(LogServer server, bool persistent)
	{
		GameObject player = LevelScene.Build().gameObject;
		// The bot takes up a gun holding more than 10 bullets: the level's pistol holds 12.
		Weapon pistol = Locator.Get<PlayerWeapons>()[WeaponID.M1911];
		pistol.bulletsPerClip = pistol.bulletsLeft = pistol.bulletsToReload = 12;
		pistol.ammo = pistol.maxAmmo = 48;
		// The player prefab's parts for the bot, added (inactive, as in the prefab) before its Awake.
		player.SetActive(false);
		Scenes.Create("player_bounce_effect", player.transform).SetActive(true);
		player.AddComponent<NavMeshAgent>().enabled = false;
		AIPlayer bot = player.AddComponent<AIPlayer>();
		bot.initDataURL = server.Url + "InitLog.php";
		bot.postDataURL = server.Url + "WriteLog.php";
		bot.deleteDataURL = server.Url + "DeletePreviousLog.php";
		bot.screenShotURL = server.Url + "Screenshot2.php";
		player.SetActive(true);

		GameObject snap = Scenes.Create("SnapAimingObject");
		AimingSnap aiming = snap.AddComponent<AimingSnap>();
		aiming.player = player;
		aiming.cameraObject = GameObject.Find("FPS Camera");
		snap.AddComponent<SmoothMouseLook>();
		snap.SetActive(true);

		GameObject result = Scenes.Create("UI (Result Screen)");
		Transform controller = Scenes.Create("ResultScreen", result.transform).transform;
		controller.gameObject.AddComponent<ResultScreenController>();
		for (int i = 0; i < 12; i++)
			Scenes.Create("Panel" + i, controller);
		for (int i = 0; i < 3; i++)
			Scenes.Create(i == 2 ? "ContinueButton" : "Button" + i, controller.GetChild(11)).SetActive(true);

		if (persistent)
			Scenes.Create("PlayerAIPersistent").AddComponent<AIPlayerPersistent>().gameObject.SetActive(true);
	}

	// The persistent UI as the game's prefab orders it for the bot's lookups: the gameplay canvas first with
	// the free-ammo, save-me and remove-ads popups 10th, 11th and 13th, the power-up canvas 4th, rate-us 8th.
	static void ArrangeUI()
	{
		UIManager ui = Locator.Get<UIManager>();
		GameObject earnAmmo = Scenes.Create("EarnAmmo", ui.m_GamePlayCanvas.transform);
		ui.m_EarnAmmoButton = earnAmmo.AddComponent<EarnAmmoScript>();
		Arrange(ui.m_GamePlayCanvas.transform, earnAmmo.transform, 9, ui.saveMe.transform, 10, ui.removeAds.transform, 12);
		Arrange(ui.transform, ui.m_GamePlayCanvas.transform, 0, ui.m_PowerUpCanvas.transform, 3, ui.rateUsGameObject.transform, 7);
	}

	// Puts the given children at the given places, the others keeping their order around them.
	static void Arrange(Transform parent, params object[] childAndPlace)
	{
		List<Transform> rest = new List<Transform>();
		foreach (Transform child in parent)
			rest.Add(child);
		Transform[] order = new Transform[rest.Count];
		for (int i = 0; i < childAndPlace.Length; i += 2)
		{
			order[(int)childAndPlace[i + 1]] = (Transform)childAndPlace[i];
			rest.Remove((Transform)childAndPlace[i]);
		}
		for (int i = 0, r = 0; i < order.Length; i++)
			if (order[i] == null)
				order[i] = rest[r++];
		GameObject hold = new GameObject("Hold");
		foreach (Transform child in order)
			child.SetParent(hold.transform, false);
		foreach (Transform child in order)
			child.SetParent(parent, false);
		Object.DestroyImmediate(hold);
	}

	// A standing humanoid enemy of the level (EnemyScene's), with its health.
	public static Enemy Enemy(Vector3 position, float health)
	{
		Enemy enemy = EnemyScene.Enemy(GameObject.Find("Enemies").transform, position, global::Enemy.Type.Human);
		enemy.GetComponent<Stats>().MaxHealth = health;
		return enemy;
	}
}
