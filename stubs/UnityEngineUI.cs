// Stand-in for Unity's UI components (UnityEngine.UI) and scene loading (UnityEngine.SceneManagement):
// no renderer, so a Text, an Image and a Button only keep what the scripts set on them.
namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = string.Empty;
	}

	public class Image : MonoBehaviour
	{
		public float fillAmount = 1;
	}

	public class Button : MonoBehaviour
	{
		public bool interactable = true;
	}
}

namespace UnityEngine.SceneManagement
{
	// Loading a scene drops the last scene's objects and hands the name to Engine.SceneBuilder.
	public static class SceneManager
	{
		public static void LoadScene (string sceneName)
		{
			Engine.LoadScene (sceneName);
		}

		public static AsyncOperation LoadSceneAsync (string sceneName)
		{
			AsyncOperation load = new AsyncOperation { sceneName = sceneName };
			Engine.loads.Add (load);
			return load;
		}
	}
}
