/*
 * On each enable, stops and clears every active particle system here and below, then starts them
 * all again one frame later.
 */
using UnityEngine;
using System.Collections;

public class CFX_ShurikenThreadFix : MonoBehaviour
{
	ParticleSystem[] systems;	

	void OnEnable() 
	{		
		// Searched again on each enable; includes this object's own systems and skips inactive
		// children.
		systems = GetComponentsInChildren<ParticleSystem>();
		
		foreach  (ParticleSystem system in systems)
		{
			system.Stop (true);
			system.Clear (true);			
		}
		
		StartCoroutine("WaitFrame");
	}
	
	IEnumerator WaitFrame()
	{
		yield return null;		
		
		foreach  (ParticleSystem system in systems)
		{			
			system.Play (true);
		}		
	}
}
