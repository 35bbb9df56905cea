// Stand-in for the DeltaDNA SDK's DDNA: recorded events are kept in memory and printed; engagements answer with no parameters.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace DeltaDNA
{
	/// <summary>
	/// The engagement callback runs before RequestEngagement returns; the SDK calls it after its
	/// request answers.
	/// </summary>
	public class DDNA : Singleton<DDNA>
	{
		public static readonly List<GameEvent> RecordedEvents = new List<GameEvent>();

		public string ClientVersion { get; set; }
		public bool HasStarted { get; private set; }

		public void StartSDK(string envKey, string collectURL, string engageURL)
		{
			HasStarted = true;
			Debug.Log("[DeltaDNA] SDK started, client version " + ClientVersion);
		}

		public void RecordEvent(GameEvent gameEvent)
		{
			RecordedEvents.Add(gameEvent);
			Debug.Log("[DeltaDNA] Event " + gameEvent.Name + " " + JsonSerializer.Serialize(gameEvent.Parameters));
		}

		public void RequestEngagement(Engagement engagement, Action<Dictionary<string, object>> callback)
		{
			Debug.Log("[DeltaDNA] Engagement " + engagement.DecisionPoint + " " + JsonSerializer.Serialize(engagement.Parameters));
			callback(new Dictionary<string, object>());
		}
	}
}
