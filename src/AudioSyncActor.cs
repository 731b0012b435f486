/*
 * Base for objects that AudioSync drives: MakeCall finds a method by name on the runtime subclass,
 * public or not, and invokes it with no arguments.
 */
using System.Reflection;
using UnityEngine;

public abstract class AudioSyncActor : MonoBehaviour {
	public void MakeCall(string MethodToCall)
	{
		var type = GetType();
		var info = type.GetMethod(MethodToCall, BindingFlags.Public | BindingFlags.NonPublic | 
		                                        BindingFlags.Instance);
		info.Invoke(this, new object[] { });
	}

	public virtual void StopCall(){}
}
