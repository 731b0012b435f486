using UnityEngine;

public class DoorAnimController : MonoBehaviour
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

	public void CloseDoor()
	{
		// The string must match a trigger parameter in the assigned Animator.
		anima.SetTrigger("CloseDoor");
	}
}
