/*
 * Ends the Ursus conversation from the four level 1 choice endings, Ch1_8 to Ch4_8. Each of them
 * starts one coroutine that locks input, plays a grunt on Ursus's animator with a matching sound,
 * then exits the conversation and restores input. Choices 1 and 2 use the soft grunt, and choices
 * 3 and 4 the hard one. Every other hook is empty.
 */
using UnityEngine;
using System.Collections;
using System;

public class E03_Ursus : MonoBehaviour {
    
    public void Conv_E03_Ursus () {}
    public void Conv_E03_Ursus_OnOpen () {}

    public void Conv_E03_Ursus_Lv1 () {}
    public void Conv_E03_Ursus_Lv1_Enable_2 () {}
    
    public void Conv_E03_Ursus_Lv1_Ch1_1 () {}
    public void Conv_E03_Ursus_Lv1_Ch1_4 () {}
    public void Conv_E03_Ursus_Lv1_Ch1_8 () { // Ursus to his office
        StartCoroutine (UrsusGruntAndExitConv (false));
    }
    
    public void Conv_E03_Ursus_Lv1_Ch2_1 () {}
    public void Conv_E03_Ursus_Lv1_Ch2_4 () {}
    public void Conv_E03_Ursus_Lv1_Ch2_8 () { // Ursus to his office
        StartCoroutine (UrsusGruntAndExitConv (false));
    }
    
    public void Conv_E03_Ursus_Lv1_Ch3_1 () {}
    public void Conv_E03_Ursus_Lv1_Ch3_4 () {}
    public void Conv_E03_Ursus_Lv1_Ch3_8 () { // Ursus to his office
        StartCoroutine (UrsusGruntAndExitConv (true));
    }

    public void Conv_E03_Ursus_Lv1_Ch4_1 () {}
    public void Conv_E03_Ursus_Lv1_Ch4_2 () {}
    public void Conv_E03_Ursus_Lv1_Ch4_4 () {}
    public void Conv_E03_Ursus_Lv1_Ch4_6 () {}
    public void Conv_E03_Ursus_Lv1_Ch4_8 () { // Ursus to his office
        StartCoroutine (UrsusGruntAndExitConv (true));
    }

    /// <summary>
    /// Input stays locked for about 1.8 seconds in total. The conversation exit is requested while
    /// input is still locked, and input is unlocked only after that.
    /// </summary>
    IEnumerator UrsusGruntAndExitConv (bool hard) {
        MAUSL.LockInputAndHideCursor ();
        
        // The animator is found through the viewport registered for "URSUS" and its child
        // "Ursus_Scriptorium". This lookup runs before the first wait.
        Animator ursusAnimator = MAUDialogManager.Instance.ConversationSettings.GetConversationViewportFromCharacter ("URSUS").transform.FindChild ("Ursus_Scriptorium").GetComponent<Animator> ();
        
        yield return new WaitForSeconds (0.3f); // Fix sound and animation

        // Discontented grunt
        if (hard) {
            ursusAnimator.SetTrigger ("GruntHard");
            // Random.Range with int arguments excludes the upper bound, so Range(0, 1) always
            // yields 0 and the sound name is E_URSUS_SPEAK_HARD0. The soft branch's Range(0, 2)
            // picks suffix 0 or 1.
            MAUSL.PlaySoundOnce (MAUSoundType.FX, "E_URSUS_SPEAK_HARD" + UnityEngine.Random.Range (0, 1), false, 0.0f, -1, false);
        } else {
            ursusAnimator.SetTrigger ("GruntSoft");
            MAUSL.PlaySoundOnce (MAUSoundType.FX, "E_URSUS_SPEAK_SOFT" + UnityEngine.Random.Range (0, 2), false, 0.0f, -1, false);
        }

        yield return new WaitForSeconds (1.5f);
        MAUSL.Conv_Exit ();
        MAUSL.UnlockInputAndShowCursor ();
    }
}
