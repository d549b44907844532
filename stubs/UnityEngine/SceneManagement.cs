// Stand-in for the Unity engine: scene loading; builders registered with EngineHost make the scenes.
namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single,
		Additive,
	}

	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() => new Scene { name = Runtime.ActiveScene };

		public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);

		/// <summary>
		/// Takes effect at the end of the frame (of the next frame when called between frames).
		/// </summary>
		public static void LoadScene(string sceneName, LoadSceneMode mode) => Runtime.PendingLoads.Add((sceneName, mode));
	}
}
