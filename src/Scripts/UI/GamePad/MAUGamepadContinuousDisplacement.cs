/*
 * Turns a held d-pad direction into repeated callbacks while the game is in gamepad mode. The
 * first call fires after dispInitDelay seconds of holding, and later calls fire every dispDelay
 * seconds, like keyboard auto-repeat. Callers register a condition and a callback as a pair
 * through AddListener. Update advances a three-state machine only when both delegates are set and
 * the condition returns true; otherwise it resets to Stop.
 */
using UnityEngine;
using UnityEngine.UI;

public class MAUGamepadContinuousDisplacement : MonoBehaviour {

    public delegate void DisplacementCallback(MAUGamePadButton dir);
    public delegate bool UpdateCondition();

    /// <summary>
    /// With the defaults of 0.7 and 0.15, holding a direction for one second gives callbacks at
    /// about 0.7, 0.85 and 1.0 seconds.
    /// </summary>
    public float dispInitDelay = 0.7f;
    public float dispDelay = 0.15f;

    /// <summary>
    /// Seconds counted in the current state. It is reset on each state change and after each
    /// callback, so any overshoot past a delay is dropped rather than carried over.
    /// </summary>
    float elapsedTime;

    private enum DispState
    {
        Stop,
        InitWait,
        Wait
    }


    MAUGamePadButton lastDir;

    DispState dispState;

    /// <summary>
    /// A multicast bool delegate returns only the last registered condition's result, so earlier
    /// conditions do not gate Update.
    /// </summary>
    UpdateCondition updateCondition;

    /// <summary>
    /// Pairs should be removed with the same delegate instances they were added with.
    /// </summary>
    public void AddListener(UpdateCondition condition, DisplacementCallback dispCallback)
    {
        updateCondition += condition;
        displacementCallback += dispCallback;
    }

    public void RemoveListener(UpdateCondition condition, DisplacementCallback dispCallback)
    {
        updateCondition -= condition;
        displacementCallback -= dispCallback;
    }

    DisplacementCallback displacementCallback;
	
	// Update is called once per frame
	void Update () {

        if (MAUWorld.Instance.InputMode == MAUInputMode.GamePad && updateCondition != null && displacementCallback != null && updateCondition())
        {
            switch (dispState)
            {
                case DispState.Stop:
                    if (MAUButtonsMapping.GamePadDirPressed == MAUGamePadButton.DPadLeft
                    || MAUButtonsMapping.GamePadDirPressed == MAUGamePadButton.DPadRight
                    || MAUButtonsMapping.GamePadDirPressed == MAUGamePadButton.DPadUp
                    || MAUButtonsMapping.GamePadDirPressed == MAUGamePadButton.DPadDown)
                    {
                        lastDir = MAUButtonsMapping.GamePadDirPressed;
                        dispState = DispState.InitWait;
                        elapsedTime = 0;
                    }
                    break;

                case DispState.InitWait:
                    // A release or a change of direction returns to Stop. A new direction is only
                    // picked up on the next frame and must wait the full initial delay.
                    if (lastDir != MAUButtonsMapping.GamePadDirPressed)
                    {
                        dispState = DispState.Stop;
                    }
                    else
                    {
                        elapsedTime += Time.deltaTime;
                        if (elapsedTime >= dispInitDelay)
                        {
                            dispState = DispState.Wait;
                            elapsedTime = 0;
                            // First repeat; the shorter dispDelay timing applies from here.
                            displacementCallback(lastDir);
                        }
                    }
                    break;

                case DispState.Wait:
                    if (lastDir != MAUButtonsMapping.GamePadDirPressed)
                    {
                        dispState = DispState.Stop;
                    }
                    else
                    {
                        elapsedTime += Time.deltaTime;
                        if (elapsedTime >= dispDelay)
                        {
                            elapsedTime = 0;
                            displacementCallback(lastDir);
                        }
                    }
                    break;

                default:
                    break;
            }
        }
        else
        {
            // Leaving gamepad mode, or a false condition, cancels any hold in progress.
            dispState = DispState.Stop;
        }
	}
}
