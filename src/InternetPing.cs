/*
 * Persistent connectivity check: asks a URL every few seconds and keeps whether it answered, for
 * the popups that offer ads or purchases.
 */
using System.Collections;
using UnityEngine;

public class InternetPing : MonoBehaviour
{
	public static InternetPing Instance;

	[SerializeField] private string url = "https://ping.example/";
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
			yield return new WaitForSeconds(interval);
		}
	}
}
