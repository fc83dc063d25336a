/*
 * Scene hooks for E06. Opening the scene locks input, fades the veil in and starts two ambience
 * sounds, and a second open hook autosaves and unlocks input one second later. The Beam hooks pick
 * phrases by whether E00_KeyScriptorium is still NotTaken. The RopeWhip_3 phrase closes viewports,
 * fades out, plays the VE_GetKey video and marks the key Taken; once the inventory closes, it
 * records progress and opens ExitE02. E06_ExitE02 locks input and fades out the same two ambience
 * sounds.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class E06 : MonoBehaviour
{
    public E06()
    {
        
    }

    public void E06_OnOpen()
    {
		MAUSL.LockInputAndHideCursor();
		MAUWorld.Instance.Veil.FadeIn(0.3f);
		MAUSL.PlaySound(MAUSoundType.Ambience,"Ambiente_Cliff",false, 0f);
        MAUSL.PlaySound(MAUSoundType.Ambience, "Ambiente_Ventisca", false, 0f);
    }

    /// <summary>
    /// Input locked in E06_OnOpen stays locked until JohnEnters finishes its one-second wait.
    /// </summary>
    public void E06_OnOpen_OnOpen()
    {
        MAUSavedGamesManager.Instance.AutoSaveSceneChanged();
        StartCoroutine(JohnEnters());
    }

    IEnumerator JohnEnters()
    {
        yield return new WaitForSeconds(1.0f);
        MAUSL.UnlockInputAndShowCursor();
    }

    public void E06_Beam()
    {

    }

    public void E06_Beam_OnOpen()
    {
        
    }

    public void E06_Beam_OnOpen_Enable_2()
    {
        if (MAUSL.CheckIncidentState("E00_KeyScriptorium","NotTaken"))
        {
            // A count of exactly 1 means the first activation of Beam_OnOpen keeps phrase 2; later
            // visits keep phrase 4.
            if (MAUSL.GetActivatedTimes("Beam_OnOpen") == 1)
            {
                MAUSL.KeepPhrase(new int[] { 2 });
            }
            else
            {
                MAUSL.KeepPhrase(new int[] { 4 });
            }
        }
        else
        {
            MAUSL.KeepPhrase(new int[] { 6 });
        }
    }

    public void E06_Beam_OnOpen_Enable_4()
    {

    }

    public void E06_Beam_OnOpen_Enable_6()
    {

    }

    public void E06_Beam_Beam()
    {

    }

    /// <summary>
    /// Phrases 2 and 3 are kept only while the key is NotTaken, so the key sequence in RopeWhip_3
    /// can only start before the key is taken.
    /// </summary>
    public void E06_Beam_Beam_RopeWhip_2()
    {
        if (MAUSL.CheckIncidentState("E00_KeyScriptorium", "NotTaken"))
        {
            MAUSL.KeepPhrase(new int[] { 2,3 });
        }
        else
        {
            MAUSL.KeepPhrase(new int[] { 4 });
        }
    }

    public void E06_Beam_Beam_RopeWhip_3()
    {
        MAUSL.LockInputAndHideCursor();
        StartCoroutine(GetKey());
    }

    /// <summary>
    /// The 0.2 second wait follows the viewport close, and the 0.3 second wait matches the veil
    /// fade length, so the video starts only after the screen is dark.
    /// </summary>
    IEnumerator GetKey()
    {
        MAUSL.CloseAllViewports();
        yield return new WaitForSeconds(0.2f);
        MAUWorld.Instance.Veil.FadeOut(0.3f, 0f);
        yield return new WaitForSeconds(0.3f);
        yield return StartCoroutine(MAUSL.ShowVideoFullScreen_Coroutine("VE_GetKey", true, string.Empty, string.Empty, string.Empty));
        // The listener is registered after the video coroutine returns and before the key becomes
        // Taken.
        MAUMessaging.AddListener(GameEvent.InventoryClosed, OnGetKeyEnds, true);
        MAUSL.SetIncident("E00_KeyScriptorium", "Taken", false);
    }

    bool OnGetKeyEnds(GameEvent gameEvent, object[] param)
    {
        MAUSL.SetProgressIncident("EP_GetItemKeyScriptorium");
        MAUSL.OpenHotspot("ExitE02", true);
        return false;
    }

    public void E06_Beam_Beam_RopeWhip_4()
    {

    }

    public void E06_Beam_Beam_Whip_2()
    {

    }

    public void E06_Beam_Beam_Rope_2()
    {

    }

    public void E06_GinesRoom()
    {

    }

    public void E06_GinesRoom_OnOpen()
    {
        
    }

    public void E06_GinesRoom_OnOpen_Enable_2()
    {
        
    }

    public void E06_GinesRoom_OnOpen_Enable_4()
    {
        
    }

    public void E06_GinesRoom_OnOpen_Enable_6()
    {
        
    }

    public void E06_GinesRoom_GinesRoom()
    {

    }

    public void E06_GinesRoom_GinesRoom_RopeRopeWhipWhip_2()
    {

    }

    public void E06_GinesRoom_GinesRoom_RopeRopeWhipWhip_4()
    {

    }

    public void E06_GinesRoom_GinesRoom_Periscope_2()
    {

    }

    public void E06_Void()
    {

    }

    public void E06_Void_OnOpen()
    {

    }

    public void E06_Void_OnOpen_Enable_2()
    {

    }

    public void E06_Void_OnOpen_Enable_4()
    {
        MAUSL.SkipDialogPhrase(new int[] { 6 });
    }

    public void E06_Void_OnOpen_Enable_6()
    {

    }

    public void E06_ExitE02()
    {
        // The exit hotspot is opened once the key has been taken
        MAUSL.LockInputAndHideCursor();
        // Fades out the two ambience sounds started in E06_OnOpen.
        MAUSL.FadeSound(MAUSoundType.Ambience, "Ambiente_Cliff",0f,1f);
        MAUSL.FadeSound(MAUSoundType.Ambience, "Ambiente_Ventisca", 0f, 1f);
    }

}
