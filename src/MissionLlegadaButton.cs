/*
 * Mission button whose panel is also closed by EndInteractionEvent, which fades the panel out and
 * restores Sprite1. OnClick, ignored while disabled, stops the blinking and the animation sync,
 * then toggles the panel between a fade-in with the close sprite and a fade-out with Sprite1.
 * DoEnable and DoDisable flip the flag that gates OnClick and Reset.
 */
using UnityEngine;
using System.Collections;
using com.jalvalix.eventManager;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

/// <summary>
/// Each Blink call sets _blink and loops until the next OnClick clears it.
/// </summary>
public class MissionLlegadaButton : AudioSyncActor, IEventListener {

    public Image _image;
    public Sprite _Sprite1;
    public Sprite _Sprite2;
    public Sprite _close;
    public GameObject missionPanel;
    public GameObject animSync;
    public float BlinkSpeed = 0.4f;
    private bool _blink = true;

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
                missionPanel.GetComponent<FadeOut>().Hide();
                _image.sprite = _Sprite1;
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
        _blink = false;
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

    public void Blink()
    {
        // The logged value is the flag before this call sets it to true.
        print("Blink " + _blink);
        _blink = true;
        StartCoroutine(DoBlink());
    }

    IEnumerator DoBlink()
    {
        // With the 0.4 second default, each cycle lasts 0.8 seconds, and the flag is only checked
        // after both waits, so blinking ends up to one full cycle after OnClick.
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
        // While disabled, Reset leaves the sync untouched.
        if (!enable)
        {
            return;
        }
        animSync.GetComponent<AudioSync>().Stop();
        animSync.GetComponent<AudioSync>().Init();
    }

    public void DoEnable()
    {
        enable = true;
    }

    public void DoDisable()
    {
        enable = false;
    }

    public void LoadScene()
    {
        SceneManager.LoadScene("BusquedaObjetos");
    }
}
