/*
 * Runs a two-item find game driven by events from EventManager, registered in Start. Selecting the
 * "cuaderno" or "morral" image plays the correct sound, stops the background music and, 0.6 s
 * later, opens that item's question panel. Touching "escudo" or "mapa" closes the panels 1.6 s
 * later and counts one item, and any other data plays the wrong sound. When the count reaches two,
 * the win clip plays, the final panel fades in and the next scene starts loading.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using com.jalvalix.eventManager;

public class FindObjectController  : MonoBehaviour, IEventListener {
	
//	Bg AudioSource
	public AudioSource bgAudioSrc;
	//Effect AudioSource
	public AudioSource audioSrc;
	//Wrong answer
	public AudioClip wrong;
	//Correct answer
	public AudioClip correct;
	//Win screen
	public AudioClip win;

	public GameObject back;
	public GameObject cuadernoQuestion;
	public GameObject morralQuestion;
	public Text collectedElementsTxt;
	private int collectedElements = 0;
	/// <summary>
	/// Index 0 marks "cuaderno" and index 1 "morral", so each image opens its panel only on its
	/// first selection.
	/// </summary>
	private bool[] collected = new bool[2];
	public GameObject finalPanel;


	bool IEventListener.HandleEvent(IEvent evt)
	{
		switch(evt.GetName())
		{
		case "ImageSelectedEvent":
			
			if((string)evt.GetData() == "cuaderno")
			{
				if(!collected[0]){
					collected[0] = true;
					bgAudioSrc.Stop();
					audioSrc.clip = correct;
					audioSrc.Play();
					// Cancelling any pending call first leaves at most one ShowNoteBook scheduled
					// and restarts the 0.6 s delay.
					if (IsInvoking("ShowNoteBook"))
					{
						CancelInvoke("ShowNoteBook");
					}
					Invoke("ShowNoteBook", 0.6f);
				}
			}
			else if((string)evt.GetData() == "morral")
			{
				if(!collected[1]){
					collected[1] = true;
					bgAudioSrc.Stop();
					audioSrc.clip = correct;
					audioSrc.Play();
					if (IsInvoking("ShowBag"))
					{
						CancelInvoke("ShowBag");
					}
					Invoke("ShowBag", 0.6f);
				}
			}
			else
			{
				audioSrc.clip = wrong;
				audioSrc.Play();
			}
			break;

		case "ElementTouchedEvent":
			if((string)evt.GetData() == "escudo" )
			{
				audioSrc.clip = correct;
				audioSrc.Play();
				if (IsInvoking("ClosePanels"))
				{
					CancelInvoke("ClosePanels");
				}
				Invoke("ClosePanels", 1.6f);
			}
			else if((string)evt.GetData() == "mapa" )
			{
				audioSrc.clip = correct;
				audioSrc.Play();
				if (IsInvoking("ClosePanels"))
				{
					CancelInvoke("ClosePanels");
				}
				Invoke("ClosePanels", 1.6f);
			}
			else
			{
				audioSrc.clip = wrong;
				audioSrc.Play();
			}
			break;
		default:
			break;
		}

		// Every event is reported as handled, including names not matched above.
		return true;
	}

	void Start () {
		EventManager.instance.AddListener(this, "ImageSelectedEvent");
		EventManager.instance.AddListener(this, "ElementTouchedEvent");
	}
	
	public void ClosePanels()
	{
		IncrementElement();
		back.SetActive(false);
		morralQuestion.SetActive(false);
		cuadernoQuestion.SetActive(false);
	}
	public void ShowBag()
	{
		back.SetActive(true);
		morralQuestion.SetActive(true);
		cuadernoQuestion.SetActive(false);
	}

	public void ShowNoteBook()
	{
		back.SetActive(true);
		morralQuestion.SetActive(false);
		cuadernoQuestion.SetActive(true);
	}

	/// <summary>
	/// Each ClosePanels call adds one and updates the counter text, for example "1/2". Below two,
	/// it resumes the background music that was stopped on selection.
	/// </summary>
	void IncrementElement()
	{
		collectedElements++;
		collectedElementsTxt.text = collectedElements + "/2" ;
		if(collectedElements == 2)
		{
			audioSrc.clip = win;
			audioSrc.Play();
			finalPanel.GetComponent<FadeIn>().Show();
			finalPanel.GetComponentInChildren<AsyncSceneLoaderOnEnable>().LoadScene();
		}
		else
		{
			bgAudioSrc.Play();
		}
	}

	public void LoadScene(string sceneName)
	{
		StartCoroutine(LoadNextSceneAfter(sceneName, 3.0f));
	}

	/// <summary>
	/// LoadScene waits three seconds before switching scenes, while IncrementElement uses the final
	/// panel's loader instead.
	/// </summary>
	IEnumerator LoadNextSceneAfter(string sceneName, float seconds)
	{
		yield return new WaitForSeconds(seconds);
		SceneManager.LoadScene(sceneName);
	}
}
