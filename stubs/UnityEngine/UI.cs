// Stand-in for Unity's UI: the state of each element, for the host to show.
namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = new Color(1, 1, 1, 1);
		public Material material;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class ScrollRect : Behaviour
	{
		public float verticalNormalizedPosition;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>Hands the name to the host, which replaces the scene's objects at the end of the frame.</summary>
		public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
	}
}
