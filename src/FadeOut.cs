/*
 * Fades a group of UI images and texts from their current alpha down to transparent, then
 * deactivates the object. Hide can be called directly or scheduled in Start after startDelay.
 * Awake leaves the object active, so it stays visible until the fade begins.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class FadeOut : AudioSyncActor
{
	//This script will fade out a set of Images and Texts to hide something from the player

	public Image[] _fadeImages;
	public Text[] _fadeTexts;
	public bool startAutomatically;
	public float startDelay;
	public float FadeSpeed = 1.5f;

	void Awake()
	{
	}
	
	void Start()
	{

		if (startAutomatically) {
			Invoke("Hide",startDelay);
		}
	}

	/// <summary>
	/// The object is activated first because Unity cannot start a coroutine on an inactive object.
	/// Repeated calls start overlapping coroutines that all ease toward 0.
	/// </summary>
	public void Hide()
	{
		print("Hide");
		gameObject.SetActive(true);
		
		StartCoroutine(DoFadeOut());
	}
	
	IEnumerator DoFadeOut()
	{
		// Only the first image sets the pace; with FadeSpeed 1.5 at 60 fps, alpha starting at 1
		// drops below 0.05 after about 118 frames.
		while(_fadeImages[0].color.a > 0.05f)
		{
			foreach(Image _fadeImage in _fadeImages)
			{
				_fadeImage.color = Color.Lerp(_fadeImage.color,new Color(
				                                                         _fadeImage.color.r,
				                                                         _fadeImage.color.g,
				                                                         _fadeImage.color.b,0),FadeSpeed*Time.deltaTime);
			}
			foreach(Text _fadeText in _fadeTexts)
			{
				_fadeText.color = Color.Lerp(_fadeText.color,new Color(
				                                                       _fadeText.color.r,
				                                                       _fadeText.color.g,
				                                                       _fadeText.color.b,0),FadeSpeed*Time.deltaTime);
			}
			
			yield return 0;
		}
		foreach(Image _fadeImage in _fadeImages)
		{
			_fadeImage.color = new Color(
			                             _fadeImage.color.r,
			                             _fadeImage.color.g,
			                             _fadeImage.color.b,0);
		}
		foreach(Text _fadeText in _fadeTexts)
		{
			_fadeText.color = new Color(
			                            _fadeText.color.r,
			                            _fadeText.color.g,
			                            _fadeText.color.b,0);
		}
		gameObject.SetActive(false);
		print("Finalize DoFadeOut ");
	}
}
