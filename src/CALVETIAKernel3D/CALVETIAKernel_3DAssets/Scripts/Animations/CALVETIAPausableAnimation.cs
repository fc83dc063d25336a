using UnityEngine;
using System.Collections.Generic;

public class CALVETIAPausableAnimation : MonoBehaviour {

	private Animator animator;
	private ParticleSystem particleSystem;

	public List<CALVETIAViewport3D> dontPauseWhenOpenViewport;

	void Start () {
		animator = GetComponent<Animator>();
		CALVETIAWorld.Instance.RegisterPausableAnimation(animator, dontPauseWhenOpenViewport);

		particleSystem = GetComponent<ParticleSystem>();
		CALVETIAWorld.Instance.RegisterPausableParticleSystem(particleSystem);
	}

	void OnDestroy(){
		CALVETIAWorld.Instance.UnregisterPausableAnimation(animator);
		CALVETIAWorld.Instance.UnregisterPausableParticleSystem(particleSystem);
	}
}
