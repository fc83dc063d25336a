/*
 * Runs the N02 courtyard patrol once the world is initialized. Gines walks a path picked from the
 * patrol side and the N04_SlopePuzzle state, Lenny is teleported beside him and follows, and
 * Pauline is posed from the box incidents. While N04_PuzzleCompeted is "False", the visit plays
 * atrium dialog rows, and when Gines's path ends OnPathFinished fades back to N04. Otherwise the
 * key-stealing branch runs its video, marks N00_KeyN as "Taken" and also returns to N04. Dialog
 * box width and position follow the speaker through a PlayDialogRow listener added in Start and
 * removed in OnDestroy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class N02 : MonoBehaviour
{
	public MAUNonPlayer lenny;
    public MAUNonPlayer gines;
    /// <summary>
    /// Cached in Start; every Gines path in this class is started through it.
    /// </summary>
    private MAUExecutePath ginesPath;
    private MAUFollowerNonPlayer lennyFollower;

    public Transform pathLeftInterior;
    public Transform pathLeftExterior;
    public Transform pathRigthInterior;
    public Transform pathRigthExterior;

    public Transform pathKeyGines;

    public Transform lennyFollowingGinesLeftSide;
    public Transform lennyFollowingGinesRightSide;

    /// <summary>
    /// Set on the first OnPathFinished call so later calls return at once, including the end of the
    /// path started in StealLennyKey_1.
    /// </summary>
    private bool pathFinished;

    /// <summary>
    /// Read in N02Behaviour before PlayDialogRows uses it; the incident must be a
    /// MAUIncidentInteger, since the as cast yields null otherwise.
    /// </summary>
    private MAUIncidentInteger incidentAtriumOpenedTimes;

    private void Start()
    {
        ginesPath = gines.GetComponent<MAUExecutePath>();
        lennyFollower = lenny.GetComponent<MAUFollowerNonPlayer>();
        MAUMessaging.AddListener(GameEvent.PlayDialogRow, OnPlayDialogRow);
        StartCoroutine(N02Behaviour());
    }
    private void OnDestroy()
    {
        MAUMessaging.RemoveListener(GameEvent.PlayDialogRow, OnPlayDialogRow);        
    }
    private bool OnPlayDialogRow(GameEvent gameEvent, params object[] param)
    {
        MAUScriptRow row = (MAUScriptRow)param[0];

        if (row.Character == "GINES")
        {
            MAUDialogManager.Instance.FixedWidth = 800;
            MAUSL.SetDialogPosition(50, 50);
        }
        else
        {
            // Non-Gines rows take the right half of the reference width minus 300; for a reference
            // width of 1920 that is 660 wide starting at x 960.
            MAUDialogManager.Instance.FixedWidth = MAUConstants.REFERENCE_RESOLUTION_WIDTH / 2f - 300;
            MAUSL.SetDialogPosition(MAUConstants.REFERENCE_RESOLUTION_WIDTH / 2f, 50);
        }
        return false;
    }
    IEnumerator N02Behaviour()
    {
        //Esto hay que establecerlo para q espere a que se haya cargado el juego antes de empezar este behaviour,
        // otra solución es utilizar el setup para enviar dicha informacion
        yield return null;

        // Waits at least one frame, then until MAUWorld exists and reports isInitialized, before
        // any incident is read.
        while (MAUWorld.Instance == null || !MAUWorld.Instance.isInitialized)
        {
            yield return null;
        }

        MAUSL.LockInputAndHideCursor();

        incidentAtriumOpenedTimes = MAUWorld.Instance.GetIncident("N04_AtriumOpenedTimes") as MAUIncidentInteger;
        
        // Requires an N04 component on the same GameObject.
        GetComponent<N04>().SetVoices(true, false);

        // SI GINES ESTA CON PAULINE
        //Pauline se ha empleado a lenny y gines pasea y pone vigilado el patio. Lenny no disimula y está quieto sin más
        if (MAUSL.CheckIncidentState("N04_PuzzleCompeted", "False"))
        {
            MAUWorld.Instance.Veil.FadeIn(0.3f);
            PlayDialogRows();

            // The changed slope path makes Lenny faster: 0.65 instead of 0.55.
            lenny.Agent.speed = MAUSL.CheckIncidentState("N04_SlopePuzzle", "PathChanged") ? 0.65f : 0.55f;

            string patrolSideValue = MAUSL.GetCurrentIncidentState("N04_PatrolSide");
            if (patrolSideValue != null)
            {
                switch (patrolSideValue)
                {
                    case "Left":
                        // Without the slope change Gines takes the interior path and Lenny follows
                        // on the opposite side; with it, Gines takes the exterior path and Lenny
                        // follows on the same side. Right mirrors this. A null or other side value
                        // starts no path and leaves Lenny unplaced.
                        ginesPath.ExecutePath(!MAUSL.CheckIncidentState("N04_SlopePuzzle", "PathChanged") ? pathLeftInterior : pathLeftExterior);
                        SetLennyPositionAndFollow(!MAUSL.CheckIncidentState("N04_SlopePuzzle", "PathChanged") ? lennyFollowingGinesRightSide : lennyFollowingGinesLeftSide);
                        break;
                    case "Right":
                        ginesPath.ExecutePath(!MAUSL.CheckIncidentState("N04_SlopePuzzle", "PathChanged") ? pathRigthInterior : pathRigthExterior);
                        SetLennyPositionAndFollow(!MAUSL.CheckIncidentState("N04_SlopePuzzle", "PathChanged") ? lennyFollowingGinesLeftSide : lennyFollowingGinesRightSide);
                        break;
                }
            }

            if (MAUSL.CheckIncidentState("N02_ChangeBox", "True"))
            {
                // Builds the dummy and state names from N04_BoxPlaced; a value of "2" gives
                // DummyPlace2Box and Place2Box.
                MAUSL.SetGOTransform("Pauline_Amsterdan_Abierta", "DummyPlace" + MAUSL.GetCurrentIncidentState("N04_BoxPlaced") + "Box");
                MAUSL.SetAnimState("Pauline_Amsterdan_Abierta", "Place" + MAUSL.GetCurrentIncidentState("N04_BoxPlaced") + "Box", 0);
            }
            else
            {
                patrolSideValue = MAUSL.GetCurrentIncidentState("N04_PatrolSide");
                if (patrolSideValue != null)
                {
                    switch (patrolSideValue)
                    {
                        case "Left":
                            MAUSL.SetGOTransform("Pauline_Amsterdan_Abierta", "DummyHiddenBox" + MAUSL.GetCurrentIncidentState("N04_BoxPlaced"));
                            MAUSL.SetAnimState("Pauline_Amsterdan_Abierta", "Box_Idle", 0);
                            break;
                        case "Right":
                            MAUSL.SetGOTransform("Pauline_Amsterdan_Abierta", "DummyHiddenWall");
                            MAUSL.SetAnimState("Pauline_Amsterdan_Abierta", "Wall_Idle", 0);
                            break;
                    }
                }
                StartCoroutine(LookAfterDelay());
            }
        }
        else
        {
            StartCoroutine(StealLennyKey_0());
        }
    }

    IEnumerator LookAfterDelay()
    {
        yield return new WaitForSeconds(1f);
		MAUSL.SetAnimTrigger("Pauline_Amsterdan_Abierta", "Look");
    }

    /// <summary>
    /// Maps value % 8 to OptionA through OptionH, so 10 gives OptionC; a negative value keeps a
    /// negative remainder in C# and falls to the default OptionA.
    /// </summary>
    public static string GetOptionLetter(int value)
    {
        switch (value % 8)
        {
            case 0:
                return "OptionA";
            case 1:
                return "OptionB";
            case 2:
                return "OptionC";
            case 3:
                return "OptionD";
            case 4:
                return "OptionE";
            case 5:
                return "OptionF";
            case 6:
                return "OptionG";
            case 7:
                return "OptionH";

            default:
                return "OptionA";
        }
    }

    private void PlayDialogRows()
    {
        // Rows 2, 4 and 6 come from the option for the current count; the increment afterwards
        // makes the next visit use the next letter, cycling every eight visits.
        MAUSL.PlayRows("N04","Atrium","OnOpen",GetOptionLetter(incidentAtriumOpenedTimes.Value),rows:new int[] { 2, 4, 6});
        MAUSL.PlayDialog();
        incidentAtriumOpenedTimes.IncrementValue(1);
    }


    // Se comporta como MAUCharacterBehaviour: cuando acaba el path inicia la animación
    // para ir al callejón
    public void OnPathFinished()
    {
        if (pathFinished)
            return;
        pathFinished = true;

        if (MAUSL.CheckIncidentState("N04_PuzzleCompeted", "False"))
        {
            StartCoroutine(ReturnToN04());
        }
        else
        {
            StartCoroutine(StealLennyKey_1());
        }
    }
	
	IEnumerator ReturnToN04()
	{
		MAUWorld.Instance.Veil.FadeOut();
		yield return new WaitForSeconds(0.3f);
		// Clears N02_ChangeBox so the next N02Behaviour poses Pauline in a hidden spot unless the
		// incident is set again.
		MAUSL.SetIncident("N02_ChangeBox", "False");
		MAUSL.OpenScene("N04_AtriumAlley|0");
	}

    private IEnumerator StealLennyKey_0()
    {
		// Initialize positions
        MAUSL.SetGOTransform("Pauline_Amsterdan_Abierta", "DummyExitBox");
		MAUSL.SetAnimState("Pauline_Amsterdan_Abierta", "ExitBox_Idle", 0);
        ginesPath.ExecutePath(pathKeyGines);
        SetLennyPositionAndFollow(lennyFollowingGinesRightSide);

        MAUWorld.Instance.Veil.FadeIn(1f);

        yield return new WaitForSeconds(1.1f);
        // Puzzle de pausa: Lenny está asustado de no saber dónde está la llave.
        // Mirar la teoría del puzzle para saber qué tiene q hacer en esta pausa
        yield return new WaitForSeconds(1f);
    }
    private IEnumerator StealLennyKey_1()
    {
        yield return StartCoroutine(MAUSL.OpenVideoViewport_Coroutine("VN_PaulineTakesKey", false));

        MAUSL.SetIncident("N00_KeyN", "Taken");
        ginesPath.ExecutePath(pathRigthExterior);
        SetLennyPositionAndFollow(lennyFollowingGinesRightSide);
        yield return new WaitForSeconds(1.5f);

        yield return StartCoroutine(MAUSL.CloseAllViewports_Coroutine());
		MAUSL.SetAnimTrigger("Pauline_Amsterdan_Abierta", "ExitBox");
		MAUSL.SetAnimTrigger("Box_N02_Grande_Salir", "ExitBox");

        yield return new WaitForSeconds(1.5f);
        MAUWorld.Instance.Veil.FadeOut();

        StartCoroutine(ReturnToN04());
    }

    void SetLennyPositionAndFollow(Transform point)
    {
        lennyFollower.StopFollow();
        lenny.Agent.enabled = false;
        // The agent is off while the transform is set and on again before following. Lenny is
        // placed behind the point along its forward: 0.05 back with the changed slope path and 1.4
        // otherwise, so a point at (0,0,5) facing +z gives (0,0,3.6).
        lenny.transform.position = point.position - point.transform.forward * (MAUSL.CheckIncidentState("N04_SlopePuzzle", "PathChanged") ? 0.05f : 1.4f);
        lenny.transform.rotation = point.rotation;
        lenny.Agent.enabled = true;
        lennyFollower.FollowTo(point);
    }

	public void ChangeLennyFollowPoint()
	{
		StartCoroutine(ChangeLennyFollowPoint_Coroutine());
	}

	IEnumerator ChangeLennyFollowPoint_Coroutine()
	{
		// Swaps Lenny between the two side points after 0.2 s or 0.75 s; any other current point
		// switches him to the left side, and a null follower or point does nothing.
		yield return new WaitForSeconds(MAUSL.CheckIncidentState("N04_SlopePuzzle", "PathChanged") ? 0.2f : 0.75f);
		if (lennyFollower != null && lennyFollower.followingPoint != null)
		{
			if (lennyFollower.followingPoint == lennyFollowingGinesLeftSide)
			{
				lennyFollower.FollowTo(lennyFollowingGinesRightSide);
			}
			else
			{
				lennyFollower.FollowTo(lennyFollowingGinesLeftSide);
			}
		}
	}
}
