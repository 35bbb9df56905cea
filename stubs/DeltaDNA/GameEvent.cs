// Stand-in for the DeltaDNA SDK's GameEvent: a named event with its parameters.
using System.Collections.Generic;

namespace DeltaDNA
{
	public class GameEvent
	{
		public GameEvent(string name)
		{
			Name = name;
		}

		public string Name { get; private set; }
		public Dictionary<string, object> Parameters { get; } = new Dictionary<string, object>();

		public GameEvent AddParam(string key, object value)
		{
			Parameters[key] = value;
			return this;
		}
	}
}
