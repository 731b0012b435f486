using UnityEngine;

/// <summary>
/// Methods here are looked up by name through MakeCall, so private ones such as PolloTest still
/// run.
/// </summary>
public class TestCubeHandler : AudioSyncActor
{
	public Animation anim;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void DoAnim()
	{
		print(this.gameObject.name + " Do Anim...");
		anim.Play();
	}

	void PolloTest()
		{
			print(this.gameObject.name + " PolloTest...");
		}
}
