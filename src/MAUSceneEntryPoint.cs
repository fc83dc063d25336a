/*
 * Marks a numbered spot where a player appears on entering a scene. After Start registers it in
 * MAUSceneSettings.m_entryPoints, LaunchEntryPoint moves player 1 or 2 here and warps its agent.
 * It then runs an optional entry animation and walk, an optional sound, and each extra animation
 * in its own coroutine. Static per-player flags report an entry animation still running, and input
 * is unlocked afterwards only for the player in control when that player's give-control flag is
 * set.
 */
using System.Collections;
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(MAUEditorLabel))]
public class MAUSceneEntryPoint : MonoBehaviour
{
    public int m_EntryID;
    public string m_onEntryPlaySFX = string.Empty;

    public string m_InitialPlayerAnimState = string.Empty;

    public SceneAnimationInfo[] m_OtherAnimsToPlay;

    public Transform m_walkToPointAfterAnim;

    public bool m_onEndGiveControlP1 = true;
    public bool m_onEndGiveControlP2 = true;

    private static bool isExecutingAnimP1 = false;
    private static bool isExecutingAnimP2 = false;
    public static bool isExecutingAnim { get { return isExecutingAnimP1 || isExecutingAnimP2; } }


    public int EntryID { get { return m_EntryID; } }
    public string InitialPlayerAnimState { get { return m_InitialPlayerAnimState; } }
    public SceneAnimationInfo[] OtherAnimsToPlay { get { return m_OtherAnimsToPlay; } }

    public void LaunchEntryPoint(int playerID)
    {
        // Any playerID other than 1 selects player two.
        MAUPlayer current = playerID == 1 ? MAUSceneSettings.Instance.m_PlayerOne : MAUSceneSettings.Instance.m_PlayerTwo;
        current.transform.position = transform.position;
        current.transform.localRotation = transform.localRotation;
        if (current.agent != null)
        {
            current.agent.Warp(current.transform.position);
        }

        if (!string.IsNullOrEmpty(InitialPlayerAnimState))
        {
            // With an entry animation, the walk to m_walkToPointAfterAnim runs inside
            // ExecuteEntryAnim after the animation; without one, the walk starts at once here.
            StartCoroutine(ExecuteEntryAnim(playerID));
        }
        else if (m_walkToPointAfterAnim)
        {
            StartCoroutine(MAUSL.Character_Goto_Coroutine(current, m_walkToPointAfterAnim));
        }

        if (!string.IsNullOrEmpty(m_onEntryPlaySFX))
        {
            MAUSL.PlaySoundOnce(MAUSoundType.FX, m_onEntryPlaySFX, false);
        }


        if (m_OtherAnimsToPlay != null)
        {
            for (int i = 0; i < m_OtherAnimsToPlay.Length; i++)
            {
                StartCoroutine(LaunchOtherAnimation(i));
            }
        
        }
    }




    // Use this for initialization
    IEnumerator Start()
    {
        while (MAUSceneSettings.Instance == null)
        {
            yield return null;
        }

        MAUSceneSettings.Instance.m_entryPoints.Add(this);
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawCube(transform.position, Vector3.one);
    }

    private IEnumerator ExecuteEntryAnim(int playerID)
    {
        // The flag stays set until both the animation and the walk finish, so isExecutingAnim is
        // true for the whole entry.
        if (playerID == 1)
            isExecutingAnimP1 = true;
        else
            isExecutingAnimP2 = true;

        MAUPlayer player = playerID == 1 ? MAUSceneSettings.Instance.m_PlayerOne : MAUSceneSettings.Instance.m_PlayerTwo;

        // The key is the loaded scene name, an underscore and the player object's name: scene
        // "A01" and player "Hero" give "A01_Hero".
        string strIncidentKey = MAUWorld.Instance.CurrentLoadedScene + "_" + player.gameObject.name;

        MAUIncidentAnimation playerIncidentAnimation = null;

        if (MAUWorld.Instance.HasIncident(strIncidentKey))
        {
            playerIncidentAnimation = MAUWorld.Instance.GetIncident(strIncidentKey) as MAUIncidentAnimation;
        }

        // An incident that is missing, or is not a MAUIncidentAnimation, is replaced by a new one
        // with an empty list.
        if (playerIncidentAnimation == null)
        {
            playerIncidentAnimation = new MAUIncidentAnimation(strIncidentKey, new System.Collections.Generic.List<string>());
        }

        if (playerIncidentAnimation != null)
        {
            playerIncidentAnimation.AnimationStateHash = Animator.StringToHash(InitialPlayerAnimState); //Consigue la cadena y guarda su hash, por defecto el estado inicial de la animación es 0.
            playerIncidentAnimation.AnimationStateNormalizedTime = 0f;
        }
        else
        {
            Debug.LogError("ERROR! Player incident animation not created!! Some animations could not be played!");
        }

        yield return StartCoroutine(MAUSL.SetAnimState_Coroutine(player.animator, InitialPlayerAnimState));

        if (m_walkToPointAfterAnim != null)
        {
            yield return StartCoroutine(MAUSL.Character_Goto_Coroutine(player, m_walkToPointAfterAnim));
        }

        if (playerID == 1)
            isExecutingAnimP1 = false;
        else
            isExecutingAnimP2 = false;

        // Player 2 finishing while player 1 is in control does not call UnlockInputAndShowCursor,
        // whatever the flags say.
        if ((m_onEndGiveControlP1 && playerID == 1 && playerID == MAUWorld.Instance.CurrentPlayerControl) ||
            (m_onEndGiveControlP2 && playerID != 1 && playerID == MAUWorld.Instance.CurrentPlayerControl))
        {
            MAUSL.UnlockInputAndShowCursor();
        }
    }

    private IEnumerator LaunchOtherAnimation(int index)
    {
        SceneAnimationInfo info = m_OtherAnimsToPlay[index];

        // A delay of 0 or less becomes a 0.01 second wait.
        if (info.m_delay > 0)
            yield return new WaitForSeconds(info.m_delay);
        else //We need at least wait for one frame
            yield return new WaitForSeconds(0.01f);

        // This overload finds the animator by name and uses an explicit layer, unlike the entry
        // animation call.
        yield return StartCoroutine(MAUSL.SetAnimState_Coroutine(info.m_animatorName, info.m_stateName, info.m_stateLayer));
    }
}
