/*
 * Switches a legacy particle emitter on or off and shows or hides its renderer. DoOther first
 * re-resolves emitter from stepTo_emitter's cached object, then Emit applies the settings. When
 * the renderer is to be hidden after the last particle, DisableRenderer stops emission and waits
 * for the count to drain before hiding it.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Step emit particle.
/// </summary>
public class StepEmitParticle : Step
{
	public Step stepTo_emitter;
	public ParticleEmitter emitter;
	public bool emit = false;
	public bool rendererEnabled = true;
	public bool waitForLastEmitParticle = true;
	
	public override void SolveCacheObject()
	{		
		if (stepTo_emitter && stepTo_emitter.cacheObject && stepTo_emitter.cacheObject.particleEmitter)
		{
			emitter = stepTo_emitter.cacheObject.particleEmitter;
		}
	}
		
	public override IEnumerator DoOther() 
	{
		SolveCacheObject();
		yield return new WaitForSeconds(0);		
		if (emitter)
		{
			Emit();
		}
		else
		{
			Debug.Log("The variable emitter of 'StepEmitParticle' has not been assigned.", gameObject);							
		}
	}
	
	
	public void Emit()
	{
		emitter.emit = emit;
		// Hiding the renderer at once would cut off particles still alive; this path waits them
		// out instead.
		if (waitForLastEmitParticle && !rendererEnabled)
		{
			StartCoroutine(DisableRenderer());			
		}
		else if (emitter.gameObject.renderer)
		{		
			emitter.gameObject.renderer.enabled = rendererEnabled;		
		}
	}
	
	IEnumerator DisableRenderer()
	{
		emitter.emit = false;
		// Checked once at the end of each frame until no particles remain.
		while (emitter.particleCount > 0)
		{
			yield return new WaitForEndOfFrame();
		}		
		if (emitter.gameObject.renderer)
		{		
			emitter.gameObject.renderer.enabled = false;
		}
	}
	
	
}
