/*
 * Adds gradient colour tweens to the text's show and hide transitions: hiding tweens both gradient
 * ends to clear, showing tweens them to fixed start and end colours, before the base transition
 * runs.
 */
using UnityEngine;

public class MAUUITextWithButtons_Gradient : MAUUITextWithButtons {

    protected override void Hide(float delay) {
        TweenStartColorUIGradient.Begin(UIText.gameObject, delay, Color.clear);
        TweenEndColorUIGradient.Begin(UIText.gameObject, delay, Color.clear);

        base.Hide(delay);
    }

    protected override void Show(float delay, Color color) {
        TweenStartColorUIGradient.Begin(UIText.gameObject, delay, new Color(0.647f, 0.52157f, 0.4588f, 1f));
        TweenEndColorUIGradient.Begin(UIText.gameObject, delay, new Color(0.95f, 0.9373f, 0.8784f, 1f));

		base.Show(delay, color);
	}
}
