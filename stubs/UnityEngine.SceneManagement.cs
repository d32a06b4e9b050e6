// Stand-in for the engine (Unity), namespace UnityEngine.SceneManagement: not the engine's code.
// Scenes are names; new objects go to the active one. No scene loading.
namespace UnityEngine.SceneManagement
{
	public readonly record struct Scene(string name);

	public static class SceneManager
	{
		private static readonly Scene activeScene = new Scene("Untitled");

		public static Scene GetActiveScene() => activeScene;

		public static Scene CreateScene(string sceneName) => new Scene(sceneName);

		public static void MoveGameObjectToScene(GameObject go, Scene scene) => go.rootScene = scene;
	}
}
