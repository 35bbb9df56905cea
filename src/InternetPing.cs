/*
 * Persistent connectivity check: asks a URL every few seconds and keeps whether it answered, for
 * the popups that offer ads or purchases.
 */
using System.Collections;
using UnityEngine;

public class InternetPing : MonoBehaviour
{
	public static InternetPing Instance;

	// A placeholder that stays on this machine: the studio's own address is not known.
	[SerializeField] private string url = "http://127.0.0.1/";
	[SerializeField] private float interval = 5f;

	public bool m_InternetAvailable;

	private void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	private IEnumerator Start()
	{
		while (true)
		{
			WWW ping = new WWW(url);
			yield return ping;
			m_InternetAvailable = string.IsNullOrEmpty(ping.error);
			// Real time, so the check goes on while a popup pauses the game.
			yield return new WaitForRealSeconds(interval);
		}
	}
}
