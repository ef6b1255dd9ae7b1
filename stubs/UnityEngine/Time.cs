// Stand-in for Unity's engine (UnityEngine): Time (set by the frame loop)
namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
	}
}
