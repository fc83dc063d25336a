/*
 * Script-level helpers for characters, animators, cursor, input lock and UI, reached through
 * MAUWorld and other managers. Characters and targets are given by GameObject name and resolved at
 * call time. Plain methods start an action and return at once, while the _Coroutine forms are
 * enumerators that end when the character arrives, the turn completes or the animation state
 * finishes, so callers can yield on them.
 */
using System.Collections;
using System.Globalization;
using UnityEngine;

// MAUSL: personajes, animaciones, cursor, bloqueo de input y UI
public static partial class MAUSL
{
    #region Characters

    // "PLAYER" es el jugador actual; si no, el nombre del GameObject del personaje
    private static MAUPlayer GetCharacter(string _strCharacter)
    {
        // Case-sensitive: any other spelling is looked up as a GameObject name.
        if (_strCharacter == "PLAYER")
        {
            return MAUWorld.Instance.CurrentPlayer;
        }

        // The MAUPlayer must sit on the named GameObject itself; children are not searched.
        return MAUWorld.Instance.GetGameObject(_strCharacter).GetComponent<MAUPlayer>();
    }

    public static void Character_Goto(string _strCharacter, string _strTarget, MAUPlayer.OnPlayerArrive _onPlayerArrive = null)
    {
        Character_Goto(_strCharacter, MAUWorld.Instance.GetGameObject(_strTarget).transform, _onPlayerArrive);
    }

    public static void Character_Goto(string _strCharacter, Transform _target, MAUPlayer.OnPlayerArrive _onPlayerArrive = null)
    {
        // Only the target's position is used; its rotation plays no part in the move.
        GetCharacter(_strCharacter).MoveTo(_target.position, false, false, false, _onPlayerArrive);
    }

    public static void Character_GotoHotspot(string _strCharacter, string _strHotspot, MAUPlayer.OnPlayerArrive _onPlayerArrive = null)
    {
        GetCharacter(_strCharacter).GoToHotspot(MAUHotspotManager.Instance.GetHotspot(_strHotspot), _onPlayerArrive);
    }

    // Acaba cuando el personaje ha llegado
    public static IEnumerator Character_Goto_Coroutine(MAUPlayer _character, Transform _target)
    {
        bool arrived = false;
        // The arrival callback sets the captured flag that the loop below polls once per frame; if
        // it never fires, the coroutine never ends.
        _character.MoveTo(_target.position, false, false, false, delegate { arrived = true; });

        while (!arrived)
        {
            yield return null;
        }
    }

    public static IEnumerator Character_Goto_Coroutine(string _strCharacter, Transform _target)
    {
        // This overload contains no yield, so the character is resolved when it is called, not
        // when the enumerator first runs.
        return Character_Goto_Coroutine(GetCharacter(_strCharacter), _target);
    }

    public static IEnumerator Character_Goto_Coroutine(string _strCharacter, string _strTarget)
    {
        return Character_Goto_Coroutine(GetCharacter(_strCharacter), MAUWorld.Instance.GetGameObject(_strTarget).transform);
    }

    public static void Character_RotateTowards(string _strCharacter, string _strTarget)
    {
        Character_RotateTowards(_strCharacter, MAUWorld.Instance.GetGameObject(_strTarget).transform);
    }

    public static void Character_RotateTowards(string _strCharacter, Transform _target)
    {
        MAUPlayer character = GetCharacter(_strCharacter);
        // Runs on the character's own MonoBehaviour, so the turn stops if that object is
        // deactivated or destroyed.
        character.StartCoroutine(Character_RotateTowards_Coroutine(character, _target));
    }

    // Como MAUPlayer al llegar a un hotspot: junto al destino toma su orientación, si no mira hacia él. Acaba al terminar el giro
    public static IEnumerator Character_RotateTowards_Coroutine(MAUPlayer _character, Transform _target)
    {
        Transform transform = _character.transform;
        Vector3 targetPosition = _target.position;
        // Flattening to the character's height keeps the distance test and the look direction
        // horizontal.
        targetPosition.y = transform.position.y;

        Quaternion rotation;
        // Within 1 unit the character copies the target's yaw, as when standing on a hotspot; at 3
        // units it turns to face the target instead.
        if (Vector3.Distance(targetPosition, transform.position) < 1)
        {
            rotation = Quaternion.Euler(0, _target.rotation.eulerAngles.y, 0);
        }
        else
        {
            rotation = Quaternion.Euler(0, Quaternion.LookRotation((targetPosition - transform.position).normalized).eulerAngles.y, 0);
        }

        while (Quaternion.Angle(transform.rotation, rotation) >= 1)
        {
            // Lerping by speed times frame time eases out: speed 6 at 60 fps covers roughly a
            // tenth of the remaining angle per frame, until under 1 degree is left.
            transform.rotation = Quaternion.Lerp(transform.rotation, rotation, _character.m_RotationSpeed * Time.deltaTime);
            yield return null;
        }

        transform.rotation = rotation;
    }

    #endregion

    #region Animation

    private static Animator GetAnimator(string _strGo)
    {
        return MAUWorld.Instance.GetGameObject(_strGo).GetComponentInChildren<Animator>();
    }

    public static void SetAnimState(string _strGo, string _strState, int _iLayer = 0, float _fTransitionTime = 0f)
    {
        // CrossFade's duration is a fraction of the state's length; 0 switches immediately.
        GetAnimator(_strGo).CrossFade(_strState, _fTransitionTime, _iLayer);
    }

    // Acaba cuando el estado ha terminado de reproducirse
    public static IEnumerator SetAnimState_Coroutine(Animator _animator, string _strState, int _iLayer = 0)
    {
        _animator.CrossFade(_strState, 0f, _iLayer);
        // Waits a frame so the switch has taken effect; checked at once, the loop would still see
        // the previous state and end.
        yield return null;

        // Ends when the state passes normalized time 1 or another state has taken over, so a
        // looping state ends after its first cycle.
        while (_animator.GetCurrentAnimatorStateInfo(_iLayer).IsName(_strState) && _animator.GetCurrentAnimatorStateInfo(_iLayer).normalizedTime < 1f)
        {
            yield return null;
        }
    }

    public static IEnumerator SetAnimState_Coroutine(GameObject _go, string _strState)
    {
        return SetAnimState_Coroutine(_go.GetComponentInChildren<Animator>(), _strState);
    }

    public static IEnumerator SetAnimState_Coroutine(string _strGo, string _strState, int _iLayer)
    {
        return SetAnimState_Coroutine(GetAnimator(_strGo), _strState, _iLayer);
    }

    // _strType: "B" bool, "I" int, "F" float, "T" trigger
    public static void SetAnimParameter(string _strGo, string _strParameter, string _strType, string _strValue)
    {
        Animator animator = GetAnimator(_strGo);
        // Type letters are case-sensitive and any other letter changes nothing; for "T" the value
        // string is ignored.
        switch (_strType)
        {
            case "B":
                animator.SetBool(_strParameter, bool.Parse(_strValue));
                break;
            case "I":
                animator.SetInteger(_strParameter, int.Parse(_strValue));
                break;
            case "F":
                animator.SetFloat(_strParameter, float.Parse(_strValue, CultureInfo.InvariantCulture));
                break;
            case "T":
                animator.SetTrigger(_strParameter);
                break;
        }
    }

    public static void SetAnimTrigger(string _strGo, string _strTrigger)
    {
        GetAnimator(_strGo).SetTrigger(_strTrigger);
    }

    #endregion

    #region Cursor, input and UI

    public static void CursorShow()
    {
        MAUWorld.Instance.UIController.Cursor.Show();
    }

    public static void CursorHide()
    {
        MAUWorld.Instance.UIController.Cursor.Hide();
    }

    public static void LockInputAndHideCursor()
    {
        // Counterpart of UnlockInputAndShowCursor, which clears the same flag and unlocks the
        // cursor.
        MAUWorld.Instance.LockInput = true;
        MAUWorld.Instance.UIController.Cursor.HideAndLock(false);
    }

    public static void UnlockInputAndShowCursor()
    {
        MAUWorld.Instance.LockInput = false;
        MAUWorld.Instance.UIController.Cursor.UnlockAndShow();
    }

    /// <summary>
    /// Has the MAUMessaging listener signature, so it can be registered to unlock on an event; the
    /// event and its parameters are ignored.
    /// </summary>
    public static bool UnlockInputAndShowCursorOnEvent(GameEvent gameEvent, object[] param)
    {
        UnlockInputAndShowCursor();
        return false;
    }

    public static void ShowUI()
    {
        MAUMessaging.Send(GameEvent.ShowUIButtons, true);
    }

    public static void HideUI()
    {
        MAUMessaging.Send(GameEvent.ShowUIButtons, false);
        // Hides the inventory as well, which ShowUI does not bring back.
        MAUMessaging.Send(GameEvent.ShowInventory, false);
    }

    public static void ShowHotspotsUI()
    {
        if (MAUViewportManager.Instance.CurrentViewport != null)
        {
            MAUWorld.Instance.UIController.ViewportUI.HotspotsController.Show(MAUViewportManager.Instance.CurrentViewport as MAUViewport3D);
        }
    }

    public static void HideHotspotsUI()
    {
        MAUWorld.Instance.UIController.ViewportUI.HotspotsController.Hide();
    }

    #endregion
}
