// Stand-in for the Unity engine (UnityEngine.SceneManagement), which cannot be had here. A load
// happens at the end of the frame: see Engine.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; private set; }
		public int buildIndex { get; private set; }

		public Scene(string name, int buildIndex) : this()
		{
			this.name = name;
			this.buildIndex = buildIndex;
		}
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() { return Engine.active; }
		public static void LoadScene(string sceneName) { Engine.RequestLoad(Engine.BuildIndex(sceneName)); }
		public static void LoadScene(int sceneBuildIndex) { Engine.RequestLoad(sceneBuildIndex); }
	}
}
