using UnityEngine;
using UnityEngine.SceneManagement;

public class InitAudio : MonoBehaviour {
    public AudioSource audioSource;

    // Use this for initialization
    void Start () {
        // Falls back to an AudioSource on the same GameObject when the Inspector field is empty.
        if (audioSource == null)
        {
            audioSource = GetComponent<AudioSource>();
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
