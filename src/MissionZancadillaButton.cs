/*
 * Drives a mission button and the scene it controls. OnClick toggles the mission panel through its
 * FadeIn and FadeOut components, stops the animSync sequence and the blink, and sets canFind.
 * OnGuiltyFound runs only after that and while enabled; it plays the door, character, lights and
 * TimeMachine sequence and disables further input. Blink alternates the button sprites until the
 * next click, and Reset replays the animSync sequence behind an opaque fade overlay.
 */
using UnityEngine;
using UnityEngine.UI;
using com.jalvalix.eventManager;
using System.Collections;

public class MissionZancadillaButton : AudioSyncActor, IEventListener {

	bool _blink;
	public Image _image;
	public Sprite _Sprite1;
	public Sprite _Sprite2;
	public Sprite _close;
	
	public float BlinkSpeed = 0.4f;
	public GameObject missionPanel;

	public GameObject animSync;
	public AudioSync TimeMachine;

	public DoorAnimController door;
	public JuanitoAnimController juanito;
	public GorditoAnimController gordito;

	public GameObject elevatorLights;
	public GameObject lights;
	public GameObject smoke;
	public GameObject fade;
	public Animator cartelAnim;

	public Sprite bg;

	/// <summary>
	/// Set by OnClick and never cleared, so OnGuiltyFound does anything only after the panel has
	/// been toggled once.
	/// </summary>
	bool canFind;
	bool enable = true;

	void Awake()
	{
		EventManager.instance.AddListener(this, "EndInteractionEvent");
	}

	void Update ()
	{
	
	}

	
	/// <summary>
	/// Returns true for every event; EndInteractionEvent is received but triggers nothing.
	/// </summary>
	public bool HandleEvent (IEvent evt) {
		
		switch (evt.GetName()) {
			
		case "EndInteractionEvent":
			break;
			
		default:
			break;
		}
		return true;
	}

	public void OnClick(){

		if(!enable) return;

			canFind = true;
			_blink = false;
			animSync.GetComponent<AudioSync>().Stop();
			if(missionPanel.activeSelf){
			missionPanel.GetComponent<FadeOut>().Hide();
			_image.sprite = _Sprite1;
		}else{
				
			cartelAnim.SetTrigger("Default");

			missionPanel.GetComponent<FadeIn>().Show();
			_image.sprite = _close; }
			// The fade overlay is made transparent and hidden whatever the panel state, undoing
			// what Reset sets up.
			fade.GetComponent<Image>().color = new Color(fade.GetComponent<Image>().color.r,fade.GetComponent<Image>().color.g,fade.GetComponent<Image>().color.b,0);
			fade.SetActive(false);
	}

	public void OnGuiltyFound(){
		print("canFind "+canFind);
		if(!canFind || !enable) return;

		// Cleared before the animations start, which also blocks OnClick and Reset until DoEnable
		// is called.
		enable = false;
		animSync.GetComponent<AudioSync>().Stop();

		door.CloseDoor();
		juanito.DoZancadilla();
		gordito.DoZancadilla();
	
		lights.SetActive(true);
		elevatorLights.GetComponent<Animator>().SetTrigger("Start");

		TimeMachine.Init();

		_image.sprite = _Sprite1;
	}

	public void Blink(){
		if(_blink) return;

		fade.GetComponent<Image>().color = new Color(fade.GetComponent<Image>().color.r,fade.GetComponent<Image>().color.g,fade.GetComponent<Image>().color.b,0);

		_blink = true;
		StartCoroutine(DoMissionBlink());
	}
	
	/// <summary>
	/// With BlinkSpeed 0.4, each full blink takes 0.8 seconds. Once OnClick clears _blink the loop
	/// ends, and the sprite then shows whether the panel is open.
	/// </summary>
	IEnumerator DoMissionBlink(){
		while(_blink){
			_image.sprite = _Sprite2;
			yield return new WaitForSeconds(BlinkSpeed);
			_image.sprite = _Sprite1;
			yield return new WaitForSeconds(BlinkSpeed);
		}
		if(missionPanel.activeSelf){
			_image.sprite = _close;
		}else{
			_image.sprite = _Sprite1;}
	}

	void Smoke(){
		smoke.SetActive(true);
		lights.SetActive(false);
		elevatorLights.GetComponent<Animator>().SetTrigger("Stop");
	}

	void FlashBack(){
		cartelAnim.GetComponent<AudioSource>().Play();
		cartelAnim.SetTrigger("Start");
	}

	public void Reset(){
		if(!enable) return;

		animSync.GetComponent<AudioSync>().Stop();
		cartelAnim.SetTrigger("Stop");
		fade.GetComponent<Image>().color = new Color(fade.GetComponent<Image>().color.r,fade.GetComponent<Image>().color.g,fade.GetComponent<Image>().color.b,1);
		fade.SetActive(true);
		animSync.GetComponent<AudioSync>().Init();
	}

	public void DoEnable(){
		enable = true;
	}

	public void DoDisable(){
		enable = false;
	}

	public void LoadScene(){
		UnityEngine.SceneManagement.SceneManager.LoadScene("IntercambioHumanitario");
	}
}
