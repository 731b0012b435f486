/*
 * LoadScene loads the scene named in sceneName through SceneManager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AsyncSceneLoaderOnEnable : MonoBehaviour
{
	public string sceneName;

	public void LoadScene()
	{
		SceneManager.LoadScene(sceneName);
	}
}
