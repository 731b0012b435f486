/*
 * Fades a group of UI images and texts from their current alpha up to fully opaque. The object
 * hides itself in Awake. Show then reactivates it and starts the coroutine, whether another script
 * calls Show or it runs automatically after startDelay. The coroutine eases every element a little
 * each frame and then snaps them all to full alpha.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class FadeIn : AudioSyncActor 
{
	//This script will fade in a set of Images and Texts to display something to the player

	public Image[] _fadeImages;
	public Text[] _fadeTexts;
	public bool startAutomatically;
	public float startDelay;
	public float FadeSpeed = 1.5f;


	void Awake()
	{
		gameObject.SetActive(false);

		if (startAutomatically) Invoke("Show",startDelay);
	}

	void Start()
	{
	}

	public void Show()
	{
		print("Show "+gameObject);
		gameObject.SetActive(true);
		print("    "+gameObject.activeSelf);
		StartCoroutine(DoFadeIn());
	}

	
	/// <summary>
	/// Only the first image decides when the loop ends, so the array needs at least one entry. With
	/// FadeSpeed 1.5 at 60 fps, each frame closes 2.5% of the remaining gap, so alpha starting at 0
	/// passes 0.95 after about 118 frames, roughly two seconds.
	/// </summary>
	IEnumerator DoFadeIn()//IEnumerator função para transicao
	{
		while(_fadeImages[0].color.a < 0.95f)
		{
			foreach(Image _fadeImage in _fadeImages)
			{
				_fadeImage.color = Color.Lerp(_fadeImage.color,new Color(
				                                                         _fadeImage.color.r,
				                                                         _fadeImage.color.g,
				                                                         _fadeImage.color.b,1),FadeSpeed*Time.deltaTime);
			}
			foreach(Text _fadeText in _fadeTexts)
			{
				_fadeText.color = Color.Lerp(_fadeText.color,new Color(
				                                                       _fadeText.color.r,
				                                                       _fadeText.color.g,
				                                                       _fadeText.color.b,1),FadeSpeed*Time.deltaTime);
			}
			
			yield return 0;
		}
		// Lerp only approaches 1, so every alpha is set to exactly 1 once the loop ends.
		foreach(Image _fadeImage in _fadeImages)
		{
			_fadeImage.color = new Color(
			                             _fadeImage.color.r,
			                             _fadeImage.color.g,
			                             _fadeImage.color.b,1);
		}
		foreach(Text _fadeText in _fadeTexts)
		{
			_fadeText.color = new Color(
			                            _fadeText.color.r,
			                            _fadeText.color.g,
			                            _fadeText.color.b,1);
		}
	}
}
