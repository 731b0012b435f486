using UnityEngine;

public class GorditoAnimController : MonoBehaviour
{
	public Animator anima;
	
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

		// Fires the Zancadilla trigger, which the Animator must define.
		anima.SetTrigger("Zancadilla");
	}
}
