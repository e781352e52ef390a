// Stand-in for Unity's engine: scene loading, through the builders the host registers by name.
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// the scene is replaced at the end of the frame
		public static void LoadScene(string sceneName)
		{
			Host.RequestScene(sceneName);
		}
	}
}
