// Stand-in for the DeltaDNA SDK's Engagement: a decision point with its parameters.
using System.Collections.Generic;

namespace DeltaDNA
{
	public class Engagement
	{
		public Engagement(string decisionPoint)
		{
			DecisionPoint = decisionPoint;
		}

		public string DecisionPoint { get; private set; }
		public Dictionary<string, object> Parameters { get; } = new Dictionary<string, object>();

		public Engagement AddParam(string key, object value)
		{
			Parameters[key] = value;
			return this;
		}
	}
}
