/*
 * Steam variant of the manager. Setup adds a SteamManager component, waits until Steam reports
 * itself initialized, then registers overlay and achievement-stored callbacks. Unlocks are written
 * to Steam and uploaded right away, while the callbacks only log.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Steamworks;
using UnityEngine.SceneManagement;

public class MAUAchievementsManager_Steam : MAUAchievementsManager
{
    /// <summary>
    /// Compared with the game id in achievement-stored callbacks, so events for other games are
    /// ignored.
    /// </summary>
    private CGameID m_GameID;

    /// <summary>
    /// The callback objects are kept in fields so their registrations stay referenced.
    /// </summary>
    protected Callback<GameOverlayActivated_t> m_GameOverlayActivated;
    protected Callback<UserAchievementStored_t> m_UserAchievementStored;

    /// <summary>
    /// Replaces the base setup.
    /// </summary>
    public override void PlatformDependentInit()
    {
        gameObject.AddComponent<SteamManager>();
        
        StartCoroutine(WaitForInit());
    }

    /// <summary>
    /// Polls once per frame; the callbacks are created only after Steam is ready.
    /// </summary>
    IEnumerator WaitForInit()
    {
        while (!SteamManager.Initialized)
        {
            yield return null;
        }

        string name = SteamFriends.GetPersonaName();

        Debug.Log(name);

        m_GameOverlayActivated = Callback<GameOverlayActivated_t>.Create(
            new Callback<GameOverlayActivated_t>.DispatchDelegate(OnGameOverlayActivated)
        );
        m_UserAchievementStored = Callback<UserAchievementStored_t>.Create(
            new Callback<UserAchievementStored_t>.DispatchDelegate(OnAchievementStored)
        );
    }
    /// <summary>
    /// Does nothing until Steam is initialized. SetAchievement changes the local stats and
    /// StoreStats uploads them, which later raises UserAchievementStored.
    /// </summary>
    internal override void _OnAchievementUnlocked(string id)
    {
        if (!SteamManager.Initialized)
            return;

        Debug.LogError("[MAUAchievementManager_Steam] Achievement Unlocked: " + id);

        SteamUserStats.SetAchievement(id);
        SteamUserStats.StoreStats();
    }

    private void OnGameOverlayActivated(GameOverlayActivated_t pCallback)
    {
        // A nonzero value means the overlay opened.
        if (pCallback.m_bActive != 0)
        {
            Debug.Log("[MAUAchievementManager_Steam] Steam Overlay has been activated");
        }
        else
        {
            Debug.Log("[MAUAchievementManager_Steam] Steam Overlay has been closed");
        }
    }

    private void OnAchievementStored(UserAchievementStored_t pCallback)
    {
        if ((ulong)m_GameID == pCallback.m_nGameID)
        {
            // Zero max progress marks a full unlock; otherwise this is a progress notification.
            if (pCallback.m_nMaxProgress == 0)
            {
                Debug.Log("[MAUAchievementManager_Steam] Achievement '" + pCallback.m_rgchAchievementName + "' unlocked!");
            }
            else
            {
                Debug.Log("[MAUAchievementManager_Steam] Achievement '" + pCallback.m_rgchAchievementName + "' progress callback, (" + pCallback.m_nCurProgress + "," + pCallback.m_nMaxProgress + ")");
            }
        }
    }
}
