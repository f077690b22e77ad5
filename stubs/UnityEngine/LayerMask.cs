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

		// Engine.Reset: only the built-in layers are named.
		internal static void Reset()
		{
			userLayers.Clear();
			nextFree = FirstUserLayer;
		}
	}
}
