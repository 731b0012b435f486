using UnityEngine;

public class JuanitoAnimController : MonoBehaviour
{
	public Animator anima;
	public AudioSource snd;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void DoZancadilla()
	{
		// Starts the animation and its sound together, so both fields must be assigned.
		anima.SetTrigger("Zancadilla");
		snd.Play();
	}
}
