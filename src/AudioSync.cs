/*
 * Plays the attached clip and, while it plays, polls its position about every loopTime
 * milliseconds, calling each actor's named method once its eventTime in seconds has passed. Init
 * starts playback and the polling coroutine, and _busy keeps a second Init from starting another.
 * Stop halts the audio, calls StopCall on every actor and clears their fired flags so the events
 * can fire again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable] public class ActorData
{
	public AudioSyncActor actor;
	public string MethodToCall = string.Empty;
	public bool eventproc;
	public float eventTime;
}

[RequireComponent(typeof(AudioSource))]
public class AudioSync : MonoBehaviour {
	public ActorData[] actors;
	public AudioSource audioSource;
	public bool startAutomatically = false;

	public float loopTime = 30f;

	private float invSamplingRate; // 1 / samplingRate. Compute once, then reuse. save some calculation time
	private float nextBeatSample; // in samples. Save some calculation time
	private float currentSample;

	private bool _busy = false;

	// Use this for initialization
	void Start () {
		if (audioSource == null)
		{
			audioSource = GetComponent<AudioSource>();
		}
		invSamplingRate = 1f / audioSource.clip.frequency;
		if (startAutomatically)
		{
			Init();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.A))
		{
			Init();
		}
	}

	public void Init(){
		if(!_busy){
			_busy = true;
			print("Init");
			audioSource.Play();
			StartCoroutine(TimeCheck());
		}
	}

	public void Stop(){
		audioSource.Stop();
		foreach (var item in actors)
			{
				item.eventproc = false;
				item.actor.StopCall();
			}
		_busy = false;
	}

	IEnumerator TimeCheck()
	{
		while (audioSource.isPlaying)
		{
			// Converts the sample position to seconds: at 44100 Hz, timeSamples 88200 times
			// 1/44100 gives 2, so eventTime is compared in seconds.
			currentSample = audioSource.timeSamples * invSamplingRate;
			foreach (var item in actors)
			{
				if (!item.eventproc && currentSample >= item.eventTime)
				{
					item.eventproc = true;
					item.actor.MakeCall(item.MethodToCall);
				}
				
			}
			// loopTime is in milliseconds: the default 30 waits 0.03 s between checks.
			yield return new WaitForSeconds(loopTime / 1000f);
		}
		_busy = false;
	}
}
