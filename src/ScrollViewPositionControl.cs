/*
 * Moves a ScrollRect up or down by a fixed normalized step, easing there over several frames. Up
 * and Down share lerpingUp, so starting one direction ends any coroutine still running the other.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ScrollViewPositionControl : MonoBehaviour
{
	public float m_verticalPosition;

	private ScrollRect m_scrollRect;

	private bool lerpingUp;

	public float m_lerpTime = 5.0f;

	private void Start ()
	{
		m_scrollRect = GetComponent<ScrollRect> ();
	}

	public void Up ()
	{
		lerpingUp = true;
		StartCoroutine (UpRoutine ());
	}
	
	IEnumerator UpRoutine (){
		// For example, position 0.5 and step 0.3 give a target of 0.8, and the loop stops once the
		// position reaches 0.796, within 0.5% of it.
		float targetPosition = m_scrollRect.verticalNormalizedPosition + m_verticalPosition;
		if (targetPosition > 1) {
			targetPosition = 1;
		}
		
		while (lerpingUp && m_scrollRect.verticalNormalizedPosition < targetPosition - (targetPosition * 0.005f)) {
			m_scrollRect.verticalNormalizedPosition = Mathf.Lerp (m_scrollRect.verticalNormalizedPosition, targetPosition,
			                                                      Time.deltaTime * m_lerpTime);
			yield return 0;
		}

	}

	public void Down ()
	{
		lerpingUp = false;
		StartCoroutine (DownRoutine ());
	}
	
	IEnumerator DownRoutine (){
		float targetPosition = m_scrollRect.verticalNormalizedPosition - m_verticalPosition;
		if (targetPosition < 0) {
			// A target of exactly 0 would make the stop threshold 0, which the easing only
			// approaches; 0.001 makes the threshold 0.001005.
			targetPosition = 0.001f;
		}
		
		while (!lerpingUp && m_scrollRect.verticalNormalizedPosition > targetPosition + (targetPosition * 0.005f)) {
			m_scrollRect.verticalNormalizedPosition = Mathf.Lerp (m_scrollRect.verticalNormalizedPosition, targetPosition,
			                                                      Time.deltaTime * m_lerpTime);
			yield return 0;
		}
		
	}
}
