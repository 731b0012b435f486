/*
 * Holds mouth, eye, arm and eyebrow Animators for several characters and offers parameterless
 * methods that each fire triggers on them, so AudioSync can call them by name through
 * ActorData.MethodToCall. The strings passed to SetTrigger have to match trigger parameters
 * defined in each Animator controller.
 */
using UnityEngine;

public class CharacterAnimController : AudioSyncActor {
	
	//Escena Bar Sherlock y las cartas
	public UnityEngine.Animator bocaSherlock;
	public UnityEngine.Animator bocaEncargado;
	public UnityEngine.Animator bocaGordito;
	public UnityEngine.Animator bocaWatson;


	public UnityEngine.Animator ojosWatson;
	public UnityEngine.Animator ojosSherlock;
	public UnityEngine.Animator ojosEncargado;
	public UnityEngine.Animator ojosGordito;

	public UnityEngine.Animator brazoSherlock;

	public UnityEngine.Animator cejasEncargado;
	public UnityEngine.Animator cejasGordito;

	public void StartSherlockLook(){
		ojosSherlock.SetTrigger("Start");
	}

	public void StartGorditoLook(){
		ojosGordito.SetTrigger("Start");
	}

	public void StartEncargadoLook(){
		ojosEncargado.SetTrigger("Start");
	}

	public void StartEncargadoEyebrown(){
		cejasEncargado.SetTrigger("Start");
	}

	public void StartSherlockTalk(){
		bocaSherlock.SetTrigger("Start");
	}

	public void StartGorditoEyebrown(){
		cejasGordito.SetTrigger("Start");
	}

	public void StopSherlockTalk(){
		bocaSherlock.SetTrigger("Stop");
	}

	public void StartEncargadoTalk(){
		bocaEncargado.SetTrigger("Start");
	}

	public void StartWatsonTalk(){
		bocaWatson.SetTrigger("Start");
	}

	public void StopWatsonTalk(){
		bocaWatson.SetTrigger("Stop");
	}

	public void StopEncargadoTalk(){
		bocaEncargado.SetTrigger("Stop");
	}

	public void StartGorditoTalk(){
		bocaGordito.SetTrigger("Start");
	}

	public void StopGorditoTalk(){
		bocaGordito.SetTrigger("Stop");
	}

	public void StartWatsonLook(){
		ojosWatson.SetTrigger("Start");
	}

	/// <summary>
	/// Fires three Animators together: "Fuma" on the mouth and eyes, and "Start" on the arm.
	/// </summary>
	public void SherlockFuma(){
		bocaSherlock.SetTrigger("Fuma");
		brazoSherlock.SetTrigger("Start");
		ojosSherlock.SetTrigger("Fuma");
	}
	/// <summary>
	/// Sends "Stop" only to the four mouth Animators and skips any left unassigned, while the other
	/// methods use their fields without checking. It does not override StopCall, so AudioSync.Stop
	/// does not reach it.
	/// </summary>
	public void StopAll(){
		print("StopAll");
		if (bocaGordito)
			bocaGordito.SetTrigger("Stop");
		if(bocaEncargado)
			bocaEncargado.SetTrigger("Stop");
		if(bocaWatson)
			bocaWatson.SetTrigger("Stop");
		if(bocaSherlock)
			bocaSherlock.SetTrigger("Stop");
	}
}
