/*
 * Holds the open and close durations and curves that each MAUExitThumb reads through its manager
 * field; Start and OnDestroy do nothing.
 */
using UnityEngine;

public class MAUExitThumbsManager : MonoBehaviour {

    public AnimationCurve openAnimationCurve;
    public AnimationCurve closeAnimationCurve;

    public float openAnimationTime = 0.12f;
    public float closeAnimationTime = 0.12f;

    private void Start()
    {
        
    }

    private void OnDestroy()
    {
        
    }

   
}
