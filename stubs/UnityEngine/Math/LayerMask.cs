// Stand-in for the Unity engine's LayerMask (plain math, written from the game's calls).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Serializable]
	public struct LayerMask
	{
		// Builtin layers plus the named ones src asks for; layer 13 is the enemies' layer.
		static readonly Dictionary<string, int> m_Layers = new Dictionary<string, int>
		{
			{ "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 }, { "NPCs", 14 }
		};

		[SerializeField] private int m_Mask;

		public int value { get { return m_Mask; } set { m_Mask = value; } }

		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int intVal) { LayerMask mask; mask.m_Mask = intVal; return mask; }

		public static int NameToLayer(string layerName)
		{
			int layer;
			return layerName != null && m_Layers.TryGetValue(layerName, out layer) ? layer : -1;
		}
	}
}
