/*
 * Hands this object's Animator and ParticleSystem to MAUWorld for pausing, along with the
 * viewports during which it must not pause, and withdraws both when the object is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class MAUPausableAnimation : MonoBehaviour {

	private Animator animator;
	private ParticleSystem particleSystem;

	public List<MAUViewport3D> dontPauseWhenOpenViewport;

	void Start () {
		animator = GetComponent<Animator>();
		MAUWorld.Instance.RegisterPausableAnimation(animator, dontPauseWhenOpenViewport);

		particleSystem = GetComponent<ParticleSystem>();
		MAUWorld.Instance.RegisterPausableParticleSystem(particleSystem);
	}

	void OnDestroy(){
		MAUWorld.Instance.UnregisterPausableAnimation(animator);
		MAUWorld.Instance.UnregisterPausableParticleSystem(particleSystem);
	}
}
