/*
 * Holds an AudioSource and plays it when its private Play method runs.
 */
using UnityEngine;

public class SoundActor : AudioSyncActor {
	public AudioSource audioSrc;
	void Play ()
	{
		audioSrc.Play();
	}
}
