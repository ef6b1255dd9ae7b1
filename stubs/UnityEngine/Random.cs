// Stand-in for Unity's engine (UnityEngine): Random
namespace UnityEngine
{
	public static class Random
	{
		private static System.Random generator = new System.Random();

		public static void InitState(int seed)
		{
			generator = new System.Random(seed);
		}

		// Inclusive of both ends, as Unity's.
		public static float value
		{
			get { return generator.Next(0, 0x1000001) / (float)0x1000000; }
		}

		public static float Range(float minInclusive, float maxInclusive)
		{
			return minInclusive + (maxInclusive - minInclusive) * value;
		}

		public static int Range(int minInclusive, int maxExclusive)
		{
			if (maxExclusive <= minInclusive)
				return minInclusive;
			return generator.Next(minInclusive, maxExclusive);
		}
	}
}
