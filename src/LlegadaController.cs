/*
 * Runs a trivia panel where the player pages through answer objects with next and back buttons and
 * picks one. A right pick plays the success clip, turns on the machine and elevator lights, starts
 * the time machine and queues an end-of-interaction event. A wrong pick only plays the error clip.
 * After a right pick, all three handlers return early.
 */
using UnityEngine;

public class LlegadaController : MonoBehaviour
{

    public AudioSource audioSrc;
    public AudioClip wrong;
    public AudioClip good;
    public AudioSync timeMachine;
    public AudioSource timeMachineSound;
    public GameObject lucesMaquina;
    public GameObject LucesAscensor;
    public GameObject[] answers;
    public GameObject next;
    public GameObject back;


    private int index;
    private bool enable = true;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void HandleButton(bool correct)
    {
        print("correct answer? " + correct);
        // The right answer clears enable, so the time machine starts once.
        if (!enable)
        {
            return;
        }
        if (correct)
        {
            enable = false;
            audioSrc.clip = good;
            audioSrc.Play();
            lucesMaquina.SetActive(true);
            LucesAscensor.SetActive(true);
            timeMachineSound.Play();
            timeMachine.Init();
                com.jalvalix.eventManager.EventManager.instance.QueueEvent(new EndInteractionEvent("llegada_trivia"));
        }
        else
        {
            audioSrc.clip = wrong;
            audioSrc.Play();
        }
    }

    public void OnNextClick()
    {
        if (!enable)
        {
            return;
        }
        back.SetActive(true);
        next.SetActive(true);
        index++;
        // With 3 answers, index stops at 2 and next is hidden; using >= also pulls back any index
        // that went past the end.
        if (index >= answers.Length - 1)
        {
            index = answers.Length - 1;
            next.SetActive(false);
        }
        SetButton();
    }
    public void OnBackClick()
    {
        if (!enable)
        {
            return;
        }
        back.SetActive(true);
        next.SetActive(true);
        index--;
        // Same clamp at the low end: index stays at 0 and back is hidden.
        if (index <= 0)
        {
            index = 0;
            back.SetActive(false);
        }
        SetButton();
    }
    private void SetButton()
    {


        // Hiding every answer first leaves only the one at index visible.
        foreach (GameObject g in answers)
        {
            g.SetActive(false);
        }

        answers[index].SetActive(true);
    }


}
