using UnityEngine;
using System.Collections;

/// <summary>
/// Shakes its object's local position for shakeDuration seconds, then puts it back.
/// </summary>
public class CameraShake : MonoBehaviour
{
	public float shakeDuration = 0.5f;
	public float shakeAmount = 0.1f;

	public void PlayShake()
	{
		StartCoroutine(DoShake());
	}

	IEnumerator DoShake()
	{
		Vector3 originalPos = transform.localPosition;
		float elapsed = 0;
		while (elapsed < shakeDuration)
		{
			transform.localPosition = originalPos + new Vector3(Random.Range(-shakeAmount, shakeAmount),
			                                                    Random.Range(-shakeAmount, shakeAmount), 0);
			elapsed += Time.deltaTime;
			yield return 0;
		}
		transform.localPosition = originalPos;
	}
}
