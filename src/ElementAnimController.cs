using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ElementAnimController : AudioSyncActor {

	public Sprite[] _animSprites;
	public Image _targetImage;
	public float animSpeed = 0.4f;
	public Sprite _idleSprite;
	private bool _animate = false;

	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// The loop ends only after StopAnim clears _animate and the current wait has elapsed. A new
	/// StartAnim replaces a loop still running.
	/// </summary>
	public void StartAnim(){
		_animate = true;
		StopAllCoroutines();
		StartCoroutine(DoFadeOut());
	}

	public void StopAnim(){
		_animate = false;
		_targetImage.sprite = _idleSprite;
	}

	IEnumerator DoFadeOut()
	{
		while(_animate){
			// Int Range excludes its upper bound, so the index stays inside _animSprites.
			_targetImage.sprite = _animSprites[UnityEngine.Random.Range(0, _animSprites.Length)];
			yield return new WaitForSeconds(animSpeed);
		}

		_targetImage.sprite = _idleSprite;
	}
}
