/*
 * Mission button for the humanitarian exchange step. It registers for EndInteractionEvent, but
 * HandleEvent takes no action on it and returns true for every event. OnClick, accepted only while
 * enable is true, arms canFind, stops the blinking, the character animations and the sync, and
 * toggles the mission panel. OnGuiltyFound takes effect once: it clears enable, which from then on
 * blocks OnClick, Reset and any further find, then switches the lights on, triggers the elevator
 * animator and starts the TimeMachine sync.
 */
using UnityEngine;
using System.Collections;
using com.jalvalix.eventManager;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class MissionHumanitarianExchangeButton : AudioSyncActor, IEventListener {
    
    public Image _image;
    public Sprite _Sprite1;
    public Sprite _Sprite2;
    public Sprite _close;
    public GameObject missionPanel;
    public GameObject animSync;
    public float BlinkSpeed = 0.4f;

    public AudioSync TimeMachine;
    public AudioSync londonTalk;


    public GameObject cartel;
    public GameObject london;
    public GameObject elevatorLights;
    public GameObject lights;
    public GameObject smoke;
    public CharacterAnimController canc;

    private bool _blink = false;
    /// <summary>
    /// Set by OnClick; until the panel button has been clicked at least once, OnGuiltyFound does
    /// nothing.
    /// </summary>
    private bool canFind = false;

    private bool enable = true;

    void Awake()
    {
        EventManager.instance.AddListener(this, "EndInteractionEvent");
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public bool HandleEvent(IEvent evt)
    {
        switch (evt.GetName())
        {
            case "EndInteractionEvent":
                break;
            default:
                break;
        }

        return true;
    }

    public void OnClick()
    {
        if (!enable)
        {
            return;
        }

        canFind = true;
        _blink = false;
        canc.StopAll();
        animSync.GetComponent<AudioSync>().Stop();
        if (missionPanel.activeSelf)
        {
            missionPanel.GetComponent<FadeOut>().Hide();
            _image.sprite = _Sprite1;
        }
        else
        {
            missionPanel.GetComponent<FadeIn>().Show();
            _image.sprite = _close;
        }
    }

    public void OnGuiltyFound()
    {
        if (!canFind || !enable)
        {
            return;
        }
        // Clearing enable first makes this branch run at most once per component.
        enable = false;
        animSync.GetComponent<AudioSync>().Stop();
        lights.SetActive(true);
        elevatorLights.GetComponent<Animator>().SetTrigger("Start");
        TimeMachine.Init();
        _image.sprite = _Sprite1;
    }

    /// <summary>
    /// Unlike the flag in the other mission buttons, _blink starts false here, and this guard keeps
    /// a second Blink from starting another loop while one is running.
    /// </summary>
    public void Blink()
    {
        if (_blink)
        {
            return;
        }
        _blink = true;
        StartCoroutine(DoMissionBlink());
    }

    IEnumerator DoMissionBlink()
    {
        // The loop exits only after both waits, up to 2 × BlinkSpeed after OnClick clears the
        // flag; the final sprite then matches the panel state.
        while (_blink)
        {
            _image.sprite = _Sprite2;
            yield return new WaitForSeconds(BlinkSpeed);
            _image.sprite = _Sprite1;
            yield return new WaitForSeconds(BlinkSpeed);
        }
        if (missionPanel.activeSelf)
        {
            _image.sprite = _close;
        }
        else
        {
            _image.sprite = _Sprite1;
        }
    }

    public void Reset()
    {
        if (!enable)
        {
            return;
        }
        animSync.GetComponent<AudioSync>().Stop();
        canc.StopAll();
        animSync.GetComponent<AudioSync>().Init();
    }

    private void Smoke()
    {
        cartel.SetActive(false);
        london.SetActive(true);
        smoke.SetActive(true);
        lights.SetActive(false);
        elevatorLights.GetComponent<Animator>().SetTrigger("Stop");
    }

    private void InitLondon()
    {
        londonTalk.Init();
    }

    public void LoadScene()
    {
        SceneManager.LoadScene("Foto");
    }
}
