// Stand-in for UnityEngine.LayerMask: layer names and masks; each new name gets the next free layer from 8 up.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		const int FirstUserLayer = 8;
		const int LayerCount = 32;

		static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null };
		static readonly Dictionary<string, int> userLayers = new Dictionary<string, int>();
		static int nextFree = FirstUserLayer;

		int m_Mask;

		public int value { get { return m_Mask; } set { m_Mask = value; } }

		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }

		public static implicit operator LayerMask(int intVal)
		{
			LayerMask mask = new LayerMask();
			mask.m_Mask = intVal;
			return mask;
		}

		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName))
				return -1;
			for (int i = 0; i < builtIn.Length; i++)
			{
				if (builtIn[i] == layerName)
					return i;
			}
			int layer;
			if (userLayers.TryGetValue(layerName, out layer))
				return layer;
			if (nextFree >= LayerCount)
				return -1;
			layer = nextFree++;
			userLayers[layerName] = layer;
			return layer;
		}

		public static string LayerToName(int layer)
		{
			if (layer >= 0 && layer < builtIn.Length)
				return builtIn[layer] ?? "";
			foreach (KeyValuePair<string, int> pair in userLayers)
			{
				if (pair.Value == layer)
					return pair.Key;
			}
			return "";
		}

		public static int GetMask(params string[] layerNames)
		{
			int mask = 0;
			if (layerNames == null)
				return 0;
			foreach (string name in layerNames)
			{
				int layer = NameToLayer(name);
				if (layer >= 0)
					mask |= 1 << layer;
			}
			return mask;
		}

		// Engine.Reset: only the built-in layers are named.
		internal static void Reset()
		{
			userLayers.Clear();
			nextFree = FirstUserLayer;
		}
	}
}
