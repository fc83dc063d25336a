/*
 * Attached to an Animator state, it tells the button component on the Animator's object to run the
 * handler for the configured State whenever that state is entered. The component is found once and
 * cached. If it is missing, an error is logged and the lookup is tried again on the next entry,
 * because the cache is still null.
 */
using UnityEngine;

public class MAUUIButtonTextWithButtonsFSM : StateMachineBehaviour {

	public MAUUIButtonTextWithButtons.State state;
	private MAUUIButtonTextWithButtons menuButton;

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		base.OnStateEnter(animator, stateInfo, layerIndex);
		if(menuButton == null) {
			menuButton = animator.GetComponent<MAUUIButtonTextWithButtons>();
			if(menuButton == null) {
				Debug.LogError("[MAUMenuButtonFSM] El objeto "+animator.gameObject.name+" no tiene componente MAUMenuButton");
			}
		}
		if(menuButton != null) {
			switch(state) {
			case MAUUIButtonTextWithButtons.State.Focus:
				menuButton.OnFocus();
				break;
			case MAUUIButtonTextWithButtons.State.Unfocus:
				menuButton.OnUnfocus();
				break;
			case MAUUIButtonTextWithButtons.State.Pressed:
				menuButton.OnPressed();
				break;
			case MAUUIButtonTextWithButtons.State.Disabled:
				menuButton.OnDisabled();
				break;
			default:
				break;
			}
		}
	}

}
