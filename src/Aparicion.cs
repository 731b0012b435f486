/*
 * Sets up an appearance moment in the scene. InitAudio swaps the static door for its animated
 * version, shows sherock and watson, switches off the machine and elevator lights, then starts the
 * violin sync and plays the sorbo clip. InitFinalAudio starts the finalAudio sync on its own.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Aparicion : AudioSyncActor {
    public AudioSync violin;
    public AudioSource sorbo;
    public AudioSync finalAudio;
    public GameObject puerta;
    public GameObject puertaAnim;
    public GameObject lucesMaquina;
    public GameObject LucesAscensor;
    public GameObject sherock;
    public GameObject watson;
    public GameObject smoke;
    public CameraShake shake;

    // Use this for initialization
    void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    public void InitAudio()
    {
        puerta.SetActive(false);
        sherock.SetActive(true);
        watson.SetActive(true);
        puertaAnim.SetActive(true);
        lucesMaquina.SetActive(false);
        LucesAscensor.SetActive(false);
        violin.Init();
        sorbo.Play();

    }

    public void InitFinalAudio()
    {
        finalAudio.Init();
    }

    private void Smoke()
    {
        smoke.SetActive(true);
        shake.PlayShake();
    }

    void LoadScene()
    {
        SceneManager.LoadScene("BusquedaObjetos");
    }
}
