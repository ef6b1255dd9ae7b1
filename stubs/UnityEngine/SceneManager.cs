// Stand-in for Unity's engine (UnityEngine.SceneManagement): SceneManager.LoadScene (at the end of the frame)
namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single }

	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { World.pendingScene = sceneName; }

		public static void LoadScene(string sceneName, LoadSceneMode mode) { LoadScene(sceneName); }

		public static void LoadScene(int sceneBuildIndex) { LoadScene(World.sceneOrder[sceneBuildIndex]); }
	}
}
