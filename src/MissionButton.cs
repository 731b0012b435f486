/*
 * Mission button that toggles a mission panel and drives a blinking icon. OnClick stops the
 * blinking, hides the cartel on the first click and stops the animation sync. It then either fades
 * the panel out, enables every AR tracker and shows the on sprite, or fades the panel in and shows
 * the close sprite. Reset restarts the sync, brings the cartel back, disables the trackers and
 * rearms blinking, so a later Blink call loops again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class MissionButton : AudioSyncActor {
    
    public Image _image;
    public Sprite _off;
    public Sprite _on;
    public Sprite _close;
    public GameObject missionPanel;
    public GameObject cartel;
    public GameObject animSync;
    public float BlinkSpeed = 0.4f;
    public YellowLitleBookTrackableEventHandler[] ARController;
    private bool _blink = true;

    private bool _firstTimeClick = true;

    void Awake()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnClick()
    {
        _blink = false;
        if (_firstTimeClick)
        {
            _firstTimeClick = false;
            cartel.SetActive(false);
        }
        animSync.GetComponent<AudioSync>().Stop();
        if (missionPanel.activeSelf)
        {
            missionPanel.GetComponent<FadeOut>().Hide();
            for (int i = 0; i < ARController.Length; i++)
            {
                ARController[i].DoEnable();
            }
            _image.sprite = _on;
        }
        else
        {
            missionPanel.GetComponent<FadeIn>().Show();
            _image.sprite = _close;
        }
    }

    public void Blink()
    {
        StartCoroutine(DoBlink());
    }

    /// <summary>
    /// The sprites alternate every BlinkSpeed seconds, which is 0.8 seconds per cycle at the 0.4
    /// default. The flag is checked only after both waits, so blinking ends up to a full cycle
    /// after OnClick clears it, and the final sprite then follows whether the panel is active.
    /// </summary>
    IEnumerator DoBlink()
    {
        while (_blink)
        {
            _image.sprite = _on;
            yield return new WaitForSeconds(BlinkSpeed);
            _image.sprite = _off;
            yield return new WaitForSeconds(BlinkSpeed);
        }
        if (missionPanel.activeSelf)
        {
            _image.sprite = _close;
        }
        else
        {
            _image.sprite = _on;
        }
    }

    public void Reset()
    {
        animSync.GetComponent<AudioSync>().Stop();
        animSync.GetComponent<AudioSync>().Init();
        _firstTimeClick = true;
        cartel.SetActive(true);
        for (int i = 0; i < ARController.Length; i++)
        {
            ARController[i].DoDisable();
        }
        _blink = true;
    }

    public void LoadScene()
    {
        SceneManager.LoadScene("Llegada");
    }
}
