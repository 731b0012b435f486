/*
 * Shows a group of UI images and texts by fading them in, holds them for changeDelay seconds, then
 * fades them out and deactivates the object. Show restarts the cycle from whatever alpha the
 * elements have. StopCall, an override from AudioSyncActor, cancels the cycle at once by clearing
 * _canFade, making everything transparent and hiding the object. Both fade loops check _canFade on
 * each frame, so a stop ends them between frames.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class FadeInOut : AudioSyncActor
{
	//This script will fade in and out a set of Images and Texts to display something to the player

	public Image[] _fadeImages;
	public Text[] _fadeTexts;
	public bool startAutomatically;
	public float startDelay;
	public float FadeSpeed = 1.5f;
	public float changeDelay = 4;
	
	/// <summary>
	/// StopCall clears this and Show sets it again; while it is false, the fade loops exit on their
	/// next check.
	/// </summary>
	bool _canFade = true;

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
			_canFade = true;

		gameObject.SetActive(true);
		// A cycle still running is replaced, so it cannot hide the panel during this one.
		StopAllCoroutines();
		StartCoroutine(DoFadeIn());
	}
	
	
	/// <summary>
	/// The first image alone decides when each fade phase ends, so at least one image is required.
	/// </summary>
	IEnumerator DoFadeIn()//IEnumerator função para transicao
	{
		while(_canFade && _fadeImages[0].color.a < 0.95f)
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
		// Snaps to exactly 1, since Lerp only approaches its target.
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

		// Holds the fully shown state; with the defaults, the cycle is about two seconds in, four
		// seconds held and two seconds out.
		yield return new WaitForSeconds(changeDelay);

		while(_canFade && _fadeImages[0].color.a > 0.05f)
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

		// Ends hidden, the same state Awake leaves it in.
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Deactivating the object also stops any fade coroutine still running, so no later frame can
	/// raise the alphas again.
	/// </summary>
	public override void StopCall()
	{
		_canFade = false;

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
	}
}
