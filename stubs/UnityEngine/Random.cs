// Stand-in for UnityEngine.Random: one seedable generator for the whole game.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random generator = new System.Random();

		public static void InitState(int seed)
		{
			generator = new System.Random(seed);
		}

		// Back to an unseeded generator (Engine.Reset).
		internal static void Reset()
		{
			generator = new System.Random();
		}

		// min inclusive, max exclusive; min when the range is empty.
		public static int Range(int min, int max)
		{
			if (max <= min)
				return min;
			return generator.Next(min, max);
		}

		// Both ends inclusive.
		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		public static float value
		{
			get { return (float)(generator.Next(0, 16777217) / 16777216.0); }
		}
	}
}
