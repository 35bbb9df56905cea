// Stand-in for Unity Analytics: custom events are kept in memory and printed.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
	/// <summary>
	/// Every event returns Ok; Unity also reports failures such as TooManyItems.
	/// </summary>
	public static class Analytics
	{
		public static readonly List<KeyValuePair<string, IDictionary<string, object>>> Events = new List<KeyValuePair<string, IDictionary<string, object>>>();

		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			Events.Add(new KeyValuePair<string, IDictionary<string, object>>(customEventName, eventData));
			Debug.Log("[Analytics] " + customEventName + " {" + string.Join(", ", eventData.Select(p => p.Key + ": " + p.Value)) + "}");
			return AnalyticsResult.Ok;
		}
	}
}
