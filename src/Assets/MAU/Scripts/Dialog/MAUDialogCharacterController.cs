/*
 * Drives an Animator's mouth and facial-expression layers from messaging events for one named
 * character. Start caches the layer names and subscribes to phoneme and expression events, and
 * OnDestroy unsubscribes them. Phoneme events switch the Animator to a state named by the
 * phoneme's simplified number, crossfading when blending is on. Expression events store a
 * keyframe, its start time and the current layer weights. Update then moves each layer from that
 * stored weight toward its target along the keyframe's curve, and clears the keyframe once the
 * curve value reaches 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class MAUDialogCharacterController : MonoBehaviour
{
    public bool blendPhonemes = true;
    public string characterName;
    private string m_CurrentExpression = string.Empty;

    private Animator m_Animator;
    private MAUVoice m_MAUVoice;
    private MAUKeyFrame currentExpressionKeyframe;
    /// <summary>
    /// Row index into the transition-time table for the next crossfade, starting at phoneme 0.
    /// </summary>
    private int lastPhoneme = 0;

    private float currentExpressionStartTime;

    private Dictionary<int, string> layerNamePerIndex = new Dictionary<int, string>();

    /// <summary>
    /// Layer weights captured when an expression arrives; index 0 is never filled or read.
    /// </summary>
    private float[] initValue;

    void Start()
    {
        m_Animator = GetComponent<Animator>();
        m_MAUVoice = MAUWorld.Instance.SoundController ? MAUWorld.Instance.SoundController.GetVoice(characterName) : null;

        for (int i = 0; i < m_Animator.layerCount; i++)
        {
            layerNamePerIndex[i] = m_Animator.GetLayerName(i);
        }

        MAUMessaging.AddListener(GameEvent.NewPhoneme, OnNewPhoneme);
        MAUMessaging.AddListener(GameEvent.NewExpression, OnNewExpression);
    }

    void OnDestroy()
    {
        MAUMessaging.RemoveListener(GameEvent.NewPhoneme, OnNewPhoneme);
        MAUMessaging.RemoveListener(GameEvent.NewExpression, OnNewExpression);
    }

    bool OnNewPhoneme(GameEvent gameEvent, params object[] param)
    {
        if (gameObject.activeInHierarchy)
        {
            // Only two arguments are accepted: the character name and the phoneme; any other count
            // is ignored.
            if (param.Length == 2)
            {
                string character = (string)param[0];

                if (character == characterName)
                {
                    MAUPhoneme phoneme = (MAUPhoneme)param[1];

                    int nNewPhoneme = phoneme.GetSimplifiedPhonemeNumber();

                    if (blendPhonemes)
                    {
                        // Fade time depends on both the previous and the new phoneme, e.g. going
                        // from 0 to 3 reads entry [0, 3] and crossfades to the state named "3".
                        float transitionTime = MAULipSync.TransitionTableTimes[lastPhoneme, nNewPhoneme];
                        m_Animator.CrossFadeInFixedTime(nNewPhoneme.ToString(), transitionTime);
                    }
                    else
                    {
                        m_Animator.Play(nNewPhoneme.ToString());
                    }

                    // Updated even when not blending, so a later crossfade reads the right row.
                    lastPhoneme = nNewPhoneme;
                }
            }
        }

        return false;
    }

    bool OnNewExpression(GameEvent gameEvent, params object[] param)
    {
        if (gameObject.activeInHierarchy)
        {
            if (param.Length == 1)
            {
                MAUKeyFrame keyFrame = (MAUKeyFrame)param[0];

                if (keyFrame.character == characterName)
                {
                    Debug.Log("[MAUDialogCharacterController] New Expression! " + keyFrame.character);

                    currentExpressionKeyframe = keyFrame;
                    currentExpressionStartTime = Time.time;

                    // Weights are captured here, so a blend starts from the current pose; an
                    // expression that arrives mid-blend restarts from the half-blended weights.
                    initValue = new float[m_Animator.layerCount];
                    for (int i = 1; i < m_Animator.layerCount; i++)
                    {
                        initValue[i] = m_Animator.GetLayerWeight(i);   
                    }
                }
            }
        }

        return false;
    }

    void Update()
    {
        if (currentExpressionKeyframe != null)
        {
            float elapsedTime = Time.time - currentExpressionStartTime;

            // Normalized progress, e.g. transitionTime 2 with 0.5 s elapsed gives 0.25; the clamp
            // holds it at 1 afterwards.
            float time = Mathf.Clamp(elapsedTime / currentExpressionKeyframe.transitionTime, 0, 1);
            float value = 0;

            if (time <= currentExpressionKeyframe.curve.keys[0].time)
            {
                value = currentExpressionKeyframe.curve.keys[0].value;
            }

            if (time >= currentExpressionKeyframe.curve.keys[currentExpressionKeyframe.curve.length - 1].time)
            {
                value = currentExpressionKeyframe.curve.keys[currentExpressionKeyframe.curve.length - 1].value;
            }
            else
            {
                value = currentExpressionKeyframe.curve.Evaluate(time);
            }

            // Starts at 1, so the base layer's weight is never changed.
            for (int i = 1; i < m_Animator.layerCount; i++)
            {
                MAUKeyFrame.LayerWeight expression = currentExpressionKeyframe.GetExpression(layerNamePerIndex[i]);

                if (expression != null)
                {
                    // Linear blend from the captured weight to the target, e.g. captured 0.2,
                    // target 1 and value 0.5 give 0.6.
                    m_Animator.SetLayerWeight(i, value * (expression.weight - initValue[i]) + initValue[i]);
                }
                else if (layerNamePerIndex[i].ToUpper() == "LIPSYNC")
                {
                    m_Animator.SetLayerWeight(i, value * (0.7f - initValue[i]) + initValue[i]);
                }
                else
                {
                    // Every other layer without an entry fades to 0.
                    m_Animator.SetLayerWeight(i, value * (0 - initValue[i]) + initValue[i]);
                }
            }

            // After this, Update stops touching weights, so the last blended values stay in place.
            if (value >= 1)
            {
                currentExpressionKeyframe = null;
            }
        }
    }
}
