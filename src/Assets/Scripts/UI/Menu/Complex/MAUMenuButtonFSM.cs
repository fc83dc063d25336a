/*
 * Animator state behaviour that forwards entry into a state to the MAUMenuButton on the Animator's
 * GameObject, choosing the handler from the state field set on this state. The button is looked up
 * once and cached; if it is missing, the lookup is retried and an error logged on every entry, and
 * no handler is called.
 */
using UnityEngine;

public class MAUMenuButtonFSM : StateMachineBehaviour
{
    public MAUMenuElement.State state;

    private MAUMenuButton menuButton;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateEnter(animator, stateInfo, layerIndex);
        if (this.menuButton == null)
        {
            this.menuButton = animator.GetComponent<MAUMenuButton>();
            if (this.menuButton == null)
            {
                Debug.LogError("[MAUMenuButtonFSM] El objeto " + animator.gameObject.name + " no tiene componente MAUMenuButton");
            }
        }
        if (this.menuButton != null)
        {
            // States other than the four listed are ignored.
            switch (this.state)
            {
                case MAUMenuElement.State.Focus:
                    this.menuButton.OnFocus();
                    break;
                case MAUMenuElement.State.Unfocus:
                    this.menuButton.OnUnfocus();
                    break;
                case MAUMenuElement.State.Pressed:
                    this.menuButton.OnPressed();
                    break;
                case MAUMenuElement.State.Disabled:
                    this.menuButton.OnDisabled();
                    break;
            }
        }
    }
}
