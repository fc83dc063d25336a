/*
 * Runs a conversation in which Pauline talks with Julius and Markus, each shown in their own 3D
 * viewport. It listens for dialog-row and dialog-end events, then shows or hides each viewport and
 * sets look-at animations according to who speaks and to marker words in the row text. The public
 * Conv_K03_Thugs_* methods are named after the level, choice and row they serve; they prune, skip
 * or replay rows. Level 3 records a budget choice in moneyA, and levels 4 and 5 record one in
 * moneyB. The pair then picks one closing money phrase and one achievement counter. Conv_K03_Thugs
 * must run before the event handlers do anything, because it caches the three viewports and the
 * child transforms, planes and lights that the positioning methods use.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Control the thugs viewports states
/// </summary>
public class K03_Thugs : MonoBehaviour
{
	/// <summary>
	/// Filled by name in Conv_K03_Thugs; while any of the three is null, both event handlers return
	/// at once without touching the viewports.
	/// </summary>
	MAUViewport3D PaulineVP = null;
	MAUViewport3D JuliusVP = null;
	MAUViewport3D MarkusVP = null;
	/// <summary>
	/// Level script whose currentCharacterTalk decides the opening hero side, Pauline's gaze, the
	/// kept options and the phrase lists; several hooks read it with no null check, so it must be
	/// assigned.
	/// </summary>
	public K03 k03 = null;
	/// <summary>
	/// When set, Conv_K03_Thugs_OnOpen puts the hero on the left, sets closedown as the next level
	/// and queues the Outro2 rows.
	/// </summary>
	public bool enterToEndOutro2 = false;
	/// <summary>
	/// Only 11 and 12 are acted on; Conv_K03_Thugs_Lv1_Enable_2 puts it back to -1 after the jump,
	/// and On3TeethTaken sets it to 12 just before reloading the conversation.
	/// </summary>
	public int enterToLevel = -1;		// If different from -1, the conversation will not start from first phrase

	/// <summary>
	/// Index 0 is the placement outside London and index 1 the London one; JuliusInLondon indexes
	/// these arrays with inLondon ? 1 : 0.
	/// </summary>
	Transform[] juliusPosition = new Transform[2];
	GameObject[] juliusPlane = new GameObject[2];
	Light[] juliusLights = new Light[2];
	GameObject julius = null;
	GameObject juliusGlasses = null;
	
	/// <summary>
	/// Same two-slot layout as Julius's arrays, used by MarkusInLondon.
	/// </summary>
	Transform[] markusPosition = new Transform[2];
	GameObject[] markusPlane = new GameObject[2];
	Light[] markusLights = new Light[2];
	GameObject markus = null;

	/// <summary>
	/// Budget choices, each 1 to 3 once chosen and 0 until then; GetMoneyPhrase and
	/// Conv_K03_Thugs_Lv5_Ch1_32 read them only as a pair.
	/// </summary>
	int moneyA = 0;
	int moneyB = 0;

	/// <summary>
	/// Last look-at target sent to each character, so a trigger is fired only when the target
	/// changes. juliusStatus and markusStatus start at LookingPauline, the enum's first value, so
	/// an early request to look at Pauline sends no trigger.
	/// </summary>
	enum AnimStatus { LookingPauline, LookingJulius, LookingMarkus }
	AnimStatus paulineStatus = AnimStatus.LookingMarkus;
	AnimStatus juliusStatus;
	AnimStatus markusStatus;

	/// <summary>
	/// Registers both event handlers; the viewport-manager flag set here keeps secondary-character
	/// viewports from opening in this conversation, and OnDestroy undoes both.
	/// </summary>
	void Start ()
	{
		// If we move this to LateStart the open of the conversation will fail when entering this conversation
		MAUViewportManager.Instance.AvoidOpenSecondaryCharacterViewportInConversation = true;
		MAUMessaging.AddListener (GameEvent.PlayDialogRow, OnPlayDialogRow);
		MAUMessaging.AddListener (GameEvent.DialogEnds, OnDialogEnds);
	}
		
	/// <summary>
	/// Clears the flag and removes the listeners, so the manager does not keep calling into a
	/// destroyed component.
	/// </summary>
	void OnDestroy()
	{
		MAUViewportManager.Instance.AvoidOpenSecondaryCharacterViewportInConversation = false;
		MAUMessaging.RemoveListener (GameEvent.PlayDialogRow, OnPlayDialogRow);
		MAUMessaging.RemoveListener (GameEvent.DialogEnds, OnDialogEnds);
	}

	#region Thugs Look After Arm
	/// <summary>
	/// Each thug look-at helper fires its animator trigger only when the stored status differs, so
	/// repeated calls, including the delayed Invoke calls, do not restart the animation.
	/// </summary>
	void JuliusLookAtPauline()
	{
		if (juliusStatus != AnimStatus.LookingPauline)
		{
			MAUSL.SetAnimTrigger("Julius_Conv", "LookAtPauline");
			juliusStatus = AnimStatus.LookingPauline;
		}
	}
	void JuliusLookAtMarkus()
	{
		if (juliusStatus != AnimStatus.LookingMarkus)
		{
			MAUSL.SetAnimTrigger("Julius_Conv", "LookAtMarkus");
			juliusStatus = AnimStatus.LookingMarkus;
		}
	}

	void MarkusLookAtPauline()
	{
		if (markusStatus != AnimStatus.LookingPauline)
		{
			MAUSL.SetAnimTrigger("Markus_Conv", "LookAtPauline");
			markusStatus = AnimStatus.LookingPauline;
		}
	}

	void MarkusLookAtJulius()
	{
		if (markusStatus != AnimStatus.LookingJulius)
		{
			MAUSL.SetAnimTrigger("Markus_Conv", "LookAtJulius");
			markusStatus = AnimStatus.LookingJulius;
		}
	}

	/// <summary>
	/// Pauline's gaze is an integer animator parameter rather than a trigger, so it is written on
	/// every call without checking paulineStatus.
	/// </summary>
	void PaulineLookAtMarkus()
	{
		// LookAt: Set the eyes towards animation
		// -1 = half eyes, initial value
		// 0 = eyes looking at bottom
		// 1 = eyes looking at top
		MAUSL.SetAnimParameter("Pauline_Conv", "LookAt", "I", "1");
		paulineStatus = AnimStatus.LookingMarkus;
	}

	void PaulineLookAtJulius()
	{
		MAUSL.SetAnimParameter("Pauline_Conv", "LookAt", "I", "0");
		paulineStatus = AnimStatus.LookingJulius;
	}
#endregion Thugs Look After Arm

	/// <summary>
	/// Runs for every dialog row. The speaker's viewport is always shown, and the hero side is
	/// moved to face the speaker. 'toPauline' or 'toThug' in the row text decides whether Pauline
	/// or the other thug is the second visible viewport. For example, a JULIUS row containing
	/// toThug shows Julius and Markus, hides Pauline and turns Julius to Markus. A row with neither
	/// marker only changes the speaker's viewport and the hero side. Always returns false so other
	/// subscribers also get the row.
	/// </summary>
	bool OnPlayDialogRow(GameEvent gameEvent, object[] param)
	{
		if (PaulineVP == null || JuliusVP == null || MarkusVP == null)
			return false;	// false - propagate the event to the other subscribers

		// The first parameter is taken as the row, and markers are looked for in its English text
		// whatever language is being displayed.
		var row = param[0] as MAUScriptRow;
		string text = row.GetTranslatedTextWithQuotes("en");
		if (row.Character == "JULIUS")
		{
			SetHeroRight();
			JuliusVP.Show();
			if (text.Contains("toPauline"))
			{
				MarkusVP.Hide();
				PaulineVP.Show();
				JuliusLookAtPauline();
				PaulineLookAtJulius();
			}
			else if (text.Contains("toThug"))
			{
				MarkusVP.Show();
				PaulineVP.Hide();
				JuliusLookAtMarkus();
			}
		}
		else if (row.Character == "MARKUS")
		{
			SetHeroLeft();
			MarkusVP.Show();
			if (text.Contains("toPauline"))
			{
				JuliusVP.Hide();
				PaulineVP.Show();
				MarkusLookAtPauline();
				PaulineLookAtMarkus();
			}
			else if (text.Contains("toThug"))
			{
				JuliusVP.Show();
				PaulineVP.Hide();
				MarkusLookAtJulius();
			}
		}
		else if (row.Character == "PAULINE")
		{
			// On Pauline's own rows the visible thug is the one the hero side points at: a Left
			// hero shows Markus, and a Right hero shows Julius. This matches SetHeroLeft on Markus
			// rows and SetHeroRight on Julius rows.
			if (MAUDialogManager.Instance.ConversationSettings.m_HeroPosition == HeroPosition.Left)
			{
				JuliusVP.Hide();
				MarkusVP.Show();
			}
			else
			{
				JuliusVP.Show();
				MarkusVP.Hide();
			}
			PaulineVP.Show();			
		}
		return false;// false - propagate the event to the other subscribers
	}

	/// <summary>
	/// The reset is deferred one frame through HideThugsVPWhenDialogEnds rather than done here.
	/// </summary>
	bool OnDialogEnds(GameEvent gameEvent, object[] param)
	{
		if (PaulineVP == null || JuliusVP == null || MarkusVP == null)
			return false;	// false - propagate the event to the other subscribers
		
		StartCoroutine(HideThugsVPWhenDialogEnds());
		return false;
	}

	IEnumerator HideThugsVPWhenDialogEnds()
	{
		yield return null;	// With this wait the dialog manager detects when the thugs VP are closed (he checks this on LateUpdate)
		// See: MAUDialogManager.UpdateInternal()
		if (!MAUDialogManager.Instance.IsShowingDialog)
		{
			// Reached only when no dialog has started during the wait; Pauline is left alone on
			// screen. If a new dialog is already showing, nothing changes.
			PaulineVP.Show();
			MarkusVP.Hide();
			JuliusVP.Hide();
		}
	}

	/// <summary>
	/// Extracts the GameObjects and Lights references of the animated background.
	/// </summary>
	public void Conv_K03_Thugs()
	{
		// We don't need show the secondary characters in this conversation
		MAUViewportManager.Instance.HideConversationViewports();
		// Viewports are looked up by name only while one is missing, and later calls reuse the
		// cached ones. All three names must exist in the conversation settings, because the child
		// lookups below dereference JuliusVP and MarkusVP.
		if (PaulineVP == null || JuliusVP == null || MarkusVP == null)
		{
			foreach (var vp in MAUDialogManager.Instance.ConversationSettings.m_Viewports)
			{
				if (vp.Name == "PaulineVP")
					PaulineVP = vp;
				if (vp.Name == "JuliusVP")
					JuliusVP = vp;
				if (vp.Name == "MarkusVP")
					MarkusVP = vp;
			}
		}
		// Get Julius variables
		julius = JuliusVP.transform.GetChild(0).gameObject;
		// The code relies on each thug viewport's child order. Child 0 is the character, children
		// 2 and 3 are the two planes, child 4 holds the two placement transforms and child 5 holds
		// the two lights. Julius's glasses are child 5 of his character. Reordering the prefab's
		// children changes what every field here points to.
		juliusPosition[0] = JuliusVP.transform.GetChild(4).GetChild(0);
		juliusPosition[1] = JuliusVP.transform.GetChild(4).GetChild(1);
		juliusPlane[0] = JuliusVP.transform.GetChild(2).gameObject;
		juliusPlane[1] = JuliusVP.transform.GetChild(3).gameObject;
		juliusLights[0] = JuliusVP.transform.GetChild(5).GetChild(0).GetComponent<Light>();
		juliusLights[1] = JuliusVP.transform.GetChild(5).GetChild(1).GetComponent<Light>();
		juliusGlasses = julius.transform.GetChild(5).gameObject;

		// Get Markus variables
		markus = MarkusVP.transform.GetChild(0).gameObject;
		// Markus's viewport uses the same child layout, without a glasses object.
		markusPosition[0] = MarkusVP.transform.GetChild(4).GetChild(0);
		markusPosition[1] = MarkusVP.transform.GetChild(4).GetChild(1);
		markusPlane[0] = MarkusVP.transform.GetChild(2).gameObject;
		markusPlane[1] = MarkusVP.transform.GetChild(3).gameObject;
		markusLights[0] = MarkusVP.transform.GetChild(5).GetChild(0).GetComponent<Light>();
		markusLights[1] = MarkusVP.transform.GetChild(5).GetChild(1).GetComponent<Light>();
	}

	/// <summary>
	/// Move Julius to his corresponding position
	/// </summary>
	/// <param name="inLondon">True - Julius position in London</param>
	public void JuliusInLondon(bool inLondon)
	{
		// Copies the chosen placement's world position and rotation onto Julius; index 1 is used
		// when inLondon is true, index 0 otherwise.
		julius.transform.position = juliusPosition[inLondon ? 1 : 0].position;
		julius.transform.rotation = juliusPosition[inLondon ? 1 : 0].rotation;
		
		// Move the plane
		juliusPlane[0].SetActive(!inLondon);
		// Exactly one of the two planes is active after this call, and the glasses are shown only
		// with the London placement.
		juliusPlane[1].SetActive(inLondon);
		juliusGlasses.SetActive(inLondon);
		
		// Modify all scene lights
		juliusLights[0].intensity = inLondon ? 0.3f : 0.3f;
		// In London both lights take the tinted colours and the second light is set to 0.5;
		// elsewhere both are white and the second light is set to 0.6.
		juliusLights[1].intensity = inLondon ? 0.5f : 0.6f;
		juliusLights[0].color = inLondon ? new Color(0.44705883f, 0.9098039f, 1f) : Color.white;
		juliusLights[1].color = inLondon ? new Color(0.5137255f, 0.7372549f, 1f) : Color.white;
	}

	/// <summary>
	/// Move Markus to his corresponding position
	/// </summary>
	/// <param name="inLondon">True - Markus position in London</param>
	public void MarkusInLondon(bool inLondon)
	{
		// Same placement, plane and light switch as JuliusInLondon, with Markus's cached objects.
		markus.transform.position = markusPosition[inLondon ? 1 : 0].position;
		markus.transform.rotation = markusPosition[inLondon ? 1 : 0].rotation;
		
		// Move the plane
		markusPlane[0].SetActive(!inLondon);
		markusPlane[1].SetActive(inLondon);
	
		// Modify all scene lights
		markusLights[0].intensity = inLondon ? 0.3f : 0.3f;
		markusLights[1].intensity = inLondon ? 0.5f : 0.6f;
		markusLights[0].color = inLondon ? new Color(0.44705883f, 0.9098039f, 1f) : Color.white;
		markusLights[1].color = inLondon ? new Color(0.5137255f, 0.7372549f, 1f) : Color.white;
	
		// Outside London, Markus is turned to Pauline directly. The trigger and status are set
		// here without MarkusLookAtPauline's status check, so the trigger fires even if the status
		// already says LookingPauline. The IdlePauline state is also set on his animator.
		if (!inLondon)
		{
			MAUSL.SetAnimTrigger("Markus_Conv", "LookAtPauline");
			markusStatus = AnimStatus.LookingPauline;
			MAUSL.SetAnimState("Markus_Conv", "IdlePauline", 0, 0f);
		}
	}
	
	/// <summary>
	/// When the conversation opens handle some animation triggers
	/// </summary>
	public void Conv_K03_Thugs_OnOpen()
	{
		// After input is unlocked, the hero side is chosen in steps, and each later step overrides
		// the earlier ones. First the current speaker sets it, then a repeat visit forces the
		// left, then enterToLevel, and enterToEndOutro2 is applied last.
		MAUSL.UnlockInputAndShowCursor();
		// Mark next turn to who talks first over the previous turn
		if (k03.currentCharacterTalk == "JULIUS")
			SetHeroRight();
		else if (k03.currentCharacterTalk == "MARKUS")
			SetHeroLeft();
		// In the second conversation: Julius always starts
        if (enterToLevel == -1 && MAUSL.Conv_GetActivatedTimes("K03_Thugs") > 1)
        {
            SetHeroLeft();
        }
		// If the conversation needs to load directly in a determinated level
		if (enterToLevel != -1)
		{
			// Only 11 and 12 choose a side here; any other value keeps the side already set.
			switch (enterToLevel)
			{
			case 11:
				SetHeroRight();
				break;
			case 12:
				SetHeroLeft();
				break;
			default:
				break;
			}
		}
		
		// First time after free JuliusAtAirport - enter to Outro 2 level
		if (enterToEndOutro2)
		{
			SetHeroLeft();
			// Closedown is set as the next conversation level before the Outro2 rows of the K03
			// script are queued.
			MAUDialogManager.Instance.SetNextConversationLevel(kDialogConversationLevel.kCLOSEDOWN_CONVERSATION);
			MAUSL.PlayRows("K03", "Outro2", "OnOpen", "Enable");
		}
	}

	/// <summary>
	/// Sets the hero position to right
	/// </summary>
	void SetHeroRight ()
	{
		// Move PaulineVp 776px in horizontal axis if the hero position is Right		
		PaulineVP.SetScreenPosition(988, 168);
		// Pauline's viewport is given a fixed screen position and then handed to the viewport
		// manager to adjust. The hero side and the balloon peak are then switched to match, so
		// Pauline faces Julius on the right.
		MAUViewportManager.Instance.RectifyPosition(PaulineVP);		
		MAUDialogManager.Instance.ConversationSettings.m_HeroPosition = HeroPosition.Right;
		// Only the first character setup's balloon peak is changed.
		MAUDialogManager.Instance.ConversationSettings.m_CharactersSetup[0].balloonPeakPosition = BallonPeakPosition.TopRight;
	}

	/// <summary>
	/// Sets the hero position to left.
	/// </summary>
	void SetHeroLeft ()
	{
		// Move PaulineVp 776px in horizontal axis if the hero position is Right
		PaulineVP.SetScreenPosition(212, 168);
		// Mirror of SetHeroRight: x is 212 instead of 988, y stays 168, and the hero side and
		// balloon peak switch to the left.
		MAUViewportManager.Instance.RectifyPosition(PaulineVP);
		MAUDialogManager.Instance.ConversationSettings.m_HeroPosition = HeroPosition.Left;
		MAUDialogManager.Instance.ConversationSettings.m_CharactersSetup[0].balloonPeakPosition = BallonPeakPosition.TopLeft;
	}

	/// <summary>
	/// If you created characters options in conversation manually, you need to know when you add them
	/// </summary>
	public void Conv_K03_Thugs_Lv1()
	{
		// Update Pauline's anim
		if (k03.currentCharacterTalk == "JULIUS")
			PaulineLookAtJulius();
		else if (k03.currentCharacterTalk == "MARKUS")
			PaulineLookAtMarkus();
		
		// Options are removed before the menu is used. Option 2 stays only if
		// Conv_Option_GetChosenTimes for K02_Mayhem (1, 2) is non-zero. Option 3 goes once
		// K00_InfoPlane is NotAvailable. Option 4 needs this conversation's (1, 3) count to be
		// non-zero and Markus to be the current speaker.
		if (MAUSL.Conv_Option_GetChosenTimes("K02_Mayhem", 1, 2) == 0)
			MAUSL.Conv_RemoveOption("2");
		if (MAUSL.CheckIncidentState("K00_InfoPlane", "NotAvailable"))
			MAUSL.Conv_RemoveOption("3");
		if (MAUSL.Conv_Option_GetChosenTimes("K03_Thugs", 1, 3) == 0 || k03.currentCharacterTalk != "MARKUS")
			MAUSL.Conv_RemoveOption("4");
	}
	/// <summary>
	/// If you need enable a phrase performing some actions, call the phrase in this function
	/// but using the correct suffix. [Conv_K03_Sol_Enable_"+1"] for row 1,
	/// [Conv_K03_Sol_Enable_"+2"] for row 2, etc.
	/// </summary>
	public void Conv_K03_Thugs_Lv1_Enable_2()
	{
		// The second time, Julius should talk (not Markus)
		if (MAUSL.Conv_GetActivatedTimes("K03_Thugs") > 1)
		{
			// We can skip the current row sending here the preferences
			MAUSL.SkipDialogPhrase(2, 6, 8, 10, 12, 14, 16, 18, 20, 22, 24, 26, 28);
		}

		// If the conversation needs load directly in a determinated level
		if (enterToLevel != -1)
		{
			// Jumping to a level: queued rows are flushed and closedown is set as the next level.
			// The hero side is then set to that level's first speaker before its Enable rows play:
			// right for 11, left for 12. Other values only flush and reset.
			MAUDialogManager.Instance.FlushQueue();
			MAUDialogManager.Instance.SetNextConversationLevel(kDialogConversationLevel.kCLOSEDOWN_CONVERSATION);
			switch (enterToLevel)
			{
			case 11:
				SetHeroRight();
				MAUSL.PlayRows("Conv", "K03_Thugs", "Lv11", "Enable");
				break;
			case 12:
				SetHeroLeft();
				MAUSL.PlayRows("Conv", "K03_Thugs", "Lv12", "Enable");
				break;
			}
			// Reset the variable for the next time that this conversation will be opened
			enterToLevel = -1;
		}
	}
	
	public void Conv_K03_Thugs_Lv1_Enable_6()
	{
	}

	public void Conv_K03_Thugs_Lv1_Enable_8()
	{
	}
	
	public void Conv_K03_Thugs_Lv1_Enable_10()
	{
		// MarkusLookAtJulius is called by name one second in, so the turn lands partway through
		// the row; renaming that method stops this call without a compile error.
		Invoke ("MarkusLookAtJulius", 1f);
	}
	
	public void Conv_K03_Thugs_Lv1_Enable_12()
	{		
	}
	
	public void Conv_K03_Thugs_Lv1_Enable_14()
	{
		// Julius turns to Pauline two seconds into the row, through the same by-name call.
		Invoke ("JuliusLookAtPauline", 2f);
	}

	public void Conv_K03_Thugs_Lv1_Enable_16()
	{
		// Julius faces Markus at once and returns to Pauline after three seconds; if he already
		// faces Markus, the first call sends no trigger.
		JuliusLookAtMarkus();
		Invoke ("JuliusLookAtPauline", 3f);
	}

	public void Conv_K03_Thugs_Lv1_Enable_18()
	{
		// Julius turns to Markus and stays that way until a later row turns him.
		JuliusLookAtMarkus();
	}

	public void Conv_K03_Thugs_Lv1_Enable_20()
	{
	}

	public void Conv_K03_Thugs_Lv1_Enable_22()
	{
		// Julius turns back to Pauline two and a half seconds into the row.
		Invoke ("JuliusLookAtPauline", 2.5f);
	}

	public void Conv_K03_Thugs_Lv1_Enable_24()
	{
	}

	public void Conv_K03_Thugs_Lv1_Enable_26()
	{		
	}
	
	public void Conv_K03_Thugs_Lv1_Enable_28()
	{
		// LaunchEndConv is deferred until the current row finishes, so the last line plays before
		// input is locked and the conversation exits.
		MAUSL.ExecuteOnCurrentRowEnds(new MAUDialogManager.OnCurrentRowEndsType(LaunchEndConv));
	}

	void LaunchEndConv()
	{
		MAUSL.LockInputAndHideCursor();
		MAUSL.Conv_Exit();
	}

	IEnumerator ExitFirstTime()
	{
		// Exits, waits half a second, then runs the level script's FirstTimeAfterConversation to
		// its end.
		MAUSL.Conv_Exit();
		yield return new WaitForSeconds(0.5f);
		yield return StartCoroutine(k03.FirstTimeAfterConversation());
	}

	public void Conv_K03_Thugs_Lv1_Ch1_1()
	{
	}
	
	public void Conv_K03_Thugs_Lv1_Ch1_2()
	{
	}
	
	public void Conv_K03_Thugs_Lv1_Ch1_4()
	{
		// If INFO_AGREEMENT has been taken
		if (MAUSL.CheckIncidentState("K00_InfoAgreement", "NotAvailable"))
		{
			// With K00_InfoAgreement NotAvailable, row 6 is kept only when the current speaker is
			// not Markus, so Markus keeps 4, 8, 10, 12 and 14. In any other agreement state, 4 and
			// 16 to 24 are kept.
			if (k03.currentCharacterTalk == "MARKUS")
				MAUSL.KeepPhrase(4, 8, 10, 12, 14);
			else
				MAUSL.KeepPhrase(4, 6, 8, 10, 12, 14);
		}
		else
			MAUSL.KeepPhrase(4, 16, 18, 20, 22, 24);
	}
	
	public void Conv_K03_Thugs_Lv1_Ch1_6()
	{
	}
	
	public void Conv_K03_Thugs_Lv1_Ch1_8()
	{
	}
	
	public void Conv_K03_Thugs_Lv1_Ch1_10()
	{
	}
	
	public void Conv_K03_Thugs_Lv1_Ch1_12()
	{
	}
	
	public void Conv_K03_Thugs_Lv1_Ch1_14()
	{
	}
	
	public void Conv_K03_Thugs_Lv1_Ch1_16()
	{
	}
	
	public void Conv_K03_Thugs_Lv1_Ch1_18()
	{
	}
	
	public void Conv_K03_Thugs_Lv1_Ch1_20()
	{
	}
	
	public void Conv_K03_Thugs_Lv1_Ch1_22()
	{
	}
	
	public void Conv_K03_Thugs_Lv1_Ch1_24()
	{
	}

	public void Conv_K03_Thugs_Lv1_Ch2_1()
	{
	}

	public void Conv_K03_Thugs_Lv1_Ch2_2()
	{
	}
	
	public void Conv_K03_Thugs_Lv1_Ch2_4()
	{
		//If the tablet hasn't been lost
		if (!MAUSL.CheckIncidentState("K00_Tablet", "Lost"))
		{
			// While the tablet is not Lost, the Markus branch drops row 6 and keeps 4 and 8 to 20.
			// Once it is Lost, only 22, 24 and 26 remain.
			if (k03.currentCharacterTalk == "MARKUS")
				MAUSL.KeepPhrase(4, 8, 10, 12, 14, 16, 18, 20);
			else
				MAUSL.KeepPhrase(4, 6, 8, 10, 12, 14, 16, 18, 20);
		}
		else
			MAUSL.KeepPhrase(22, 24, 26);
	}
	
	public void Conv_K03_Thugs_Lv1_Ch2_6()
	{
	}
	
	public void Conv_K03_Thugs_Lv1_Ch2_8()
	{
	}
	
	public void Conv_K03_Thugs_Lv1_Ch2_10()
	{
	}
	
	public void Conv_K03_Thugs_Lv1_Ch2_12()
	{
	}
	
	public void Conv_K03_Thugs_Lv1_Ch2_14()
	{
	}
	
	public void Conv_K03_Thugs_Lv1_Ch2_16()
	{
	}
	
	public void Conv_K03_Thugs_Lv1_Ch2_18()
	{
	}
	
	public void Conv_K03_Thugs_Lv1_Ch2_20()
	{
	}
	
	public void Conv_K03_Thugs_Lv1_Ch2_22()
	{
	}
	
	public void Conv_K03_Thugs_Lv1_Ch2_24()
	{
	}
	
	public void Conv_K03_Thugs_Lv1_Ch2_26()
	{
	}
	
	public void Conv_K03_Thugs_Lv1_Ch2_28()
	{
	}
	
	public void Conv_K03_Thugs_Lv1_Ch2_30()
	{
	}
	
	public void Conv_K03_Thugs_Lv1_Ch2_32()
	{
	}
	
	public void Conv_K03_Thugs_Lv1_Ch2_34()
	{
	}

	public void Conv_K03_Thugs_Lv1_Ch2_36()
	{
	}

	public void Conv_K03_Thugs_Lv1_Ch3_1()
	{
	}
	
	public void Conv_K03_Thugs_Lv1_Ch3_2()
	{
	}
	
	public void Conv_K03_Thugs_Lv1_Ch3_4()
	{
	}
	
	public void Conv_K03_Thugs_Lv1_Ch3_6()
	{
	}
	
	public void Conv_K03_Thugs_Lv1_Ch3_8()
	{
	}
	
	public void Conv_K03_Thugs_Lv1_Ch3_10()
	{
	}
	
	public void Conv_K03_Thugs_Lv1_Ch3_12()
	{
	}
	
	public void Conv_K03_Thugs_Lv1_Ch3_14()
	{
	}
	
	public void Conv_K03_Thugs_Lv1_Ch3_16()
	{
	}
	
	public void Conv_K03_Thugs_Lv1_Ch3_18()
	{
	}
	
	public void Conv_K03_Thugs_Lv1_Ch3_20()
	{
	}
	
	public void Conv_K03_Thugs_Lv1_Ch3_22()
	{
	}
	
	public void Conv_K03_Thugs_Lv1_Ch3_24()
	{
	}

	public void Conv_K03_Thugs_Lv1_Ch4_1()
	{
	}
	
	public void Conv_K03_Thugs_Lv1_Ch4_2()
	{
	}
	
	public void Conv_K03_Thugs_Lv1_Ch4_4()
	{
	}
	
	public void Conv_K03_Thugs_Lv1_Ch4_6()
	{
	}
	
	public void Conv_K03_Thugs_Lv1_Ch4_8()
	{
	}
	
	public void Conv_K03_Thugs_Lv1_Ch4_10()
	{
	}
	
	public void Conv_K03_Thugs_Lv1_Ch4_12()
	{
	}
	
	public void Conv_K03_Thugs_Lv1_Ch4_14()
	{
	}
	
	public void Conv_K03_Thugs_Lv1_Ch4_16()
	{
	}
	
	public void Conv_K03_Thugs_Lv1_Ch4_18()
	{
	}
	
	public void Conv_K03_Thugs_Lv1_Ch4_20()
	{
	}

	public void Conv_K03_Thugs_Lv1_Ch5_1()
	{
	}
	
	public void Conv_K03_Thugs_Lv1_Ch5_2()
	{
	}
	
	public void Conv_K03_Thugs_Lv1_Ch5_4()
	{

	}
	/*
	 * LEVEL 2, Julius always starts
	 *
	 */
	public void Conv_K03_Thugs_Lv2()
	{
	}

	public void Conv_K03_Thugs_Lv2_Ch1_1()
	{
	}
	
	public void Conv_K03_Thugs_Lv2_Ch1_2()
	{
	}
	
	public void Conv_K03_Thugs_Lv2_Ch1_4()
	{
	}

	public void Conv_K03_Thugs_Lv2_Ch1_6()
	{
	}
	
	public void Conv_K03_Thugs_Lv2_Ch1_8()
	{
	}
	
	public void Conv_K03_Thugs_Lv2_Ch1_10()
	{
	}

	public void Conv_K03_Thugs_Lv2_Ch1_12()
	{
	}

	public void Conv_K03_Thugs_Lv2_Ch2_1()
	{
	}
	
	public void Conv_K03_Thugs_Lv2_Ch2_2()
	{
	}
	
	public void Conv_K03_Thugs_Lv2_Ch2_4()
	{
	}
	
	public void Conv_K03_Thugs_Lv2_Ch2_6()
	{
	}
	
	public void Conv_K03_Thugs_Lv2_Ch2_8()
	{
	}
	
	public void Conv_K03_Thugs_Lv2_Ch2_10()
	{
	}
	
	public void Conv_K03_Thugs_Lv2_Ch2_12()
	{
	}
	
	public void Conv_K03_Thugs_Lv2_Ch2_14()
	{
	}
	
	public void Conv_K03_Thugs_Lv2_Ch2_16()
	{
	}

	public void Conv_K03_Thugs_Lv2_Ch2_18()
	{
	}

	public void Conv_K03_Thugs_Lv2_Ch3_1()
	{
	}
	
	public void Conv_K03_Thugs_Lv2_Ch3_2()
	{
		// Click-to-exit is turned off from here; Conv_K03_Thugs_Lv9_Enable_22 turns it back on.
		MAUWorld.Instance.UIController.ConversationController.ExitWithClickEnabled = false;
	}
	
	/// <summary>
	/// If the (10, 1) option was never chosen, row 8 is dropped and rows 10 to 14 are kept. Once it
	/// has been chosen, row 8 is kept and 10 to 14 are dropped. Both lists keep 4, 6 and 16 to 24.
	/// </summary>
	public void Conv_K03_Thugs_Lv2_Ch3_4()
	{
		// If you have selected "What be trapped?" option
		if (MAUSL.Conv_Option_GetChosenTimes("K03_Thugs", 10, 1) == 0)
			MAUSL.KeepPhrase(4, 6, 10, 12, 14, 16, 18, 20, 22, 24);
		else
			MAUSL.KeepPhrase(4, 6, 8, 16, 18, 20, 22, 24);
	}
	
	public void Conv_K03_Thugs_Lv2_Ch3_6()
	{
	}
	
	public void Conv_K03_Thugs_Lv2_Ch3_8()
	{
	}
	
	public void Conv_K03_Thugs_Lv2_Ch3_10()
	{
	}
	
	public void Conv_K03_Thugs_Lv2_Ch3_12()
	{
	}
	
	public void Conv_K03_Thugs_Lv2_Ch3_14()
	{
	}
	
	public void Conv_K03_Thugs_Lv2_Ch3_16()
	{
	}
	
	public void Conv_K03_Thugs_Lv2_Ch3_18()
	{
	}
	
	public void Conv_K03_Thugs_Lv2_Ch3_20()
	{
	}
	
	public void Conv_K03_Thugs_Lv2_Ch3_22()
	{
	}
	
	public void Conv_K03_Thugs_Lv2_Ch3_24()
	{
	}

	/*
	 * LEVEL 3, Pauline always starts
	 *
	 */
	public void Conv_K03_Thugs_Lv3()
	{
	}

	public void Conv_K03_Thugs_Lv3_Ch1_1()
	{
	}
	
	public void Conv_K03_Thugs_Lv3_Ch1_2()
	{
		// Each level 3 choice stores its budget in moneyA: choice 1 stores 1, choice 2 stores 2,
		// choice 3 stores 3.
		moneyA = 1;
	}
	
	public void Conv_K03_Thugs_Lv3_Ch1_4()
	{
	}
	
	public void Conv_K03_Thugs_Lv3_Ch1_6()
	{
	}
		
	public void Conv_K03_Thugs_Lv3_Ch2_1()
	{
	}
	
	public void Conv_K03_Thugs_Lv3_Ch2_2()
	{
		moneyA = 2;
	}
	
	public void Conv_K03_Thugs_Lv3_Ch2_4()
	{
	}
	
	public void Conv_K03_Thugs_Lv3_Ch2_6()
	{
	}

	public void Conv_K03_Thugs_Lv3_Ch3_1()
	{
	}
	
	public void Conv_K03_Thugs_Lv3_Ch3_2()
	{
		moneyA = 3;
	}

    public void Conv_K03_Thugs_Lv3_Ch3_4()
	{
		// Choice 3 replays row 6 of choice 2 rather than having a row of its own.
		MAUSL.PlayRows("Conv", "K03_Thugs", "Lv3", "Ch2", 6);	// Pauline explaining
	}

	/*
	 * LEVEL 4 - Julius always starts
	 *
	 */
	public void Conv_K03_Thugs_Lv4()
	{
	}
	
	public void Conv_K03_Thugs_Lv4_Ch1_1()
	{
	}
	
	public void Conv_K03_Thugs_Lv4_Ch1_2()
	{
		// Level 4 choices store their budget in moneyB the same way, 1 to 3 by choice number.
		moneyB = 1;
	}
	
	public void Conv_K03_Thugs_Lv4_Ch1_4()
	{
	}
	
	public void Conv_K03_Thugs_Lv4_Ch1_6()
	{
	}
	
	public void Conv_K03_Thugs_Lv4_Ch1_8()
	{
	}
	
	public void Conv_K03_Thugs_Lv4_Ch2_1()
	{
	}
	
	public void Conv_K03_Thugs_Lv4_Ch2_2()
	{
		moneyB = 2;
	}
	
	public void Conv_K03_Thugs_Lv4_Ch2_4()
	{
		// Choices 2 and 3 both insert row 6 of choice 1 into their path.
		MAUSL.InsertRows("Conv", "K03_Thugs", "Lv4", "Ch1", 6);	// Julius explaining that what Pauline says is a lie
	}
	
	public void Conv_K03_Thugs_Lv4_Ch2_6()
	{
	}

	public void Conv_K03_Thugs_Lv4_Ch3_1()
	{
	}
	
	public void Conv_K03_Thugs_Lv4_Ch3_2()
	{
		moneyB = 3;
	}
	
	public void Conv_K03_Thugs_Lv4_Ch3_4()
	{
		MAUSL.InsertRows("Conv", "K03_Thugs", "Lv4", "Ch1", 6);	// Julius explaining that what Pauline says is a lie
	}
	
	public void Conv_K03_Thugs_Lv4_Ch3_6()
	{
	}

	/*
	 * LEVEL 5 - Markus always starts - Resolve the money conversation
	 *
	 */
	public void Conv_K03_Thugs_Lv5()
	{
	}
	
	public void Conv_K03_Thugs_Lv5_Enable_2()
	{
	}
	
	public void Conv_K03_Thugs_Lv5_Ch1_1()
	{
	}
	
	/// <summary>
	/// Rows 14 to 30 are the nine candidate money phrases; they are skipped in sequence, and
	/// GetMoneyPhrase inserts the one that fits at row 12.
	/// </summary>
	public void Conv_K03_Thugs_Lv5_Ch1_2()
	{
		// Skip rows that can't play
		MAUSL.SkipDialogPhrase(14, 16, 18, 20, 22, 24, 26, 28, 30);
	}
	
	public void Conv_K03_Thugs_Lv5_Ch1_4()
	{
		// Level 5 choice 1 sets moneyB to 1; choices 2 and 3 set 2 and 3 and then replay this
		// choice's rows.
		moneyB = 1;
	}
	
	public void Conv_K03_Thugs_Lv5_Ch1_6()
	{
	}

	public void Conv_K03_Thugs_Lv5_Ch1_8()
	{
	}
	
	public void Conv_K03_Thugs_Lv5_Ch1_10()
	{
	}
	
	public void Conv_K03_Thugs_Lv5_Ch1_12()
	{
		// Adds the text of the money phrase that matches both stored budgets.
		MAUSL.InsertRowsTextOnly("Conv", "K03_Thugs", "Lv5", "Ch1", GetMoneyPhrase());
	}

	/// <summary>
	/// Maps the budget pair to one of nine rows, 14 + 6 × (moneyA − 1) + 2 × (moneyB − 1). For
	/// example, moneyA 2 with moneyB 3 gives 24. Any value outside 1 to 3, including the unset 0,
	/// falls back to 14.
	/// </summary>
	int GetMoneyPhrase()
	{
		switch (moneyA)
		{
		case 1:
			switch (moneyB)
			{
			case 1:
				return 14;
			case 2:
				return 16;
			case 3:
				return 18;
			default:
				break;
			}
			break;
		case 2:
			switch (moneyB)
			{
			case 1:
				return 20;
			case 2:
				return 22;
			case 3:
				return 24;
			default:
				break;
			}
			break;
		case 3:
			switch (moneyB)
			{
			case 1:
				return 26;
			case 2:
				return 28;
			case 3:
				return 30;
			default:
				break;
			}
			break;
		default:
			break;
		}
		return 14;
	}

	public void Conv_K03_Thugs_Lv5_Ch1_14()
	{
	}
	
	public void Conv_K03_Thugs_Lv5_Ch1_16()
	{
	}
	
	public void Conv_K03_Thugs_Lv5_Ch1_18()
	{
	}

	public void Conv_K03_Thugs_Lv5_Ch1_20()
	{
	}
	
	public void Conv_K03_Thugs_Lv5_Ch1_22()
	{
	}
	
	public void Conv_K03_Thugs_Lv5_Ch1_24()
	{
	}
	
	public void Conv_K03_Thugs_Lv5_Ch1_26()
	{
	}
	
	public void Conv_K03_Thugs_Lv5_Ch1_28()
	{		
	}
	
	public void Conv_K03_Thugs_Lv5_Ch1_30()
	{		
	}
	
	public void Conv_K03_Thugs_Lv5_Ch1_32()
	{
		// Adds one to one of nine achievement counters, numbered (moneyA − 1) × 3 + moneyB, and
		// logs a warning naming it. For example, moneyA 3 with moneyB 2 counts _8. An unset or
		// out-of-range value counts nothing.
		switch (moneyA)
		{
		case 1:
			switch (moneyB)
			{
			case 1:
				Debug.LogWarning("OPTION: K03_MARKUS_CALCULATES_1");
				MAUAchievementsManager.GetVariable("K03_MARKUS_CALCULATES_1").Value += 1;
				break;
			case 2:
				Debug.LogWarning("OPTION: K03_MARKUS_CALCULATES_2");
				MAUAchievementsManager.GetVariable("K03_MARKUS_CALCULATES_2").Value += 1;
				break;
			case 3:
				Debug.LogWarning("OPTION: K03_MARKUS_CALCULATES_3");
				MAUAchievementsManager.GetVariable("K03_MARKUS_CALCULATES_3").Value += 1;
				break;
			default:
				break;
			}
			break;
		case 2:
			switch (moneyB)
			{
			case 1:
				Debug.LogWarning("OPTION: K03_MARKUS_CALCULATES_4");
				MAUAchievementsManager.GetVariable("K03_MARKUS_CALCULATES_4").Value += 1;
				break;
			case 2:
				Debug.LogWarning("OPTION: K03_MARKUS_CALCULATES_5");
				MAUAchievementsManager.GetVariable("K03_MARKUS_CALCULATES_5").Value += 1;
				break;
			case 3:
				Debug.LogWarning("OPTION: K03_MARKUS_CALCULATES_6");
				MAUAchievementsManager.GetVariable("K03_MARKUS_CALCULATES_6").Value += 1;
				break;
			default:
				break;
			}
			break;
		case 3:
			switch (moneyB)
			{
			case 1:
				Debug.LogWarning("OPTION: K03_MARKUS_CALCULATES_7");
				MAUAchievementsManager.GetVariable("K03_MARKUS_CALCULATES_7").Value += 1;
				break;
			case 2:
				Debug.LogWarning("OPTION: K03_MARKUS_CALCULATES_8");
				MAUAchievementsManager.GetVariable("K03_MARKUS_CALCULATES_8").Value += 1;
				break;
			case 3:
				Debug.LogWarning("OPTION: K03_MARKUS_CALCULATES_9");
				MAUAchievementsManager.GetVariable("K03_MARKUS_CALCULATES_9").Value += 1;
				break;
			default:
				break;
			}
			break;
		default:
			break;
		}
	}
	
	public void Conv_K03_Thugs_Lv5_Ch1_34()
	{
	}

	public void Conv_K03_Thugs_Lv5_Ch2_1()
	{
	}
	
	public void Conv_K03_Thugs_Lv5_Ch2_2()
	{
	}

	public void Conv_K03_Thugs_Lv5_Ch2_4()
	{
		moneyB = 2;
		// The budget is stored before the shared rows replay. Row 12 then inserts the money phrase
		// and row 32 counts the achievement, both using the new moneyB.
		MAUSL.PlayRows("Conv", "K03_Thugs", "Lv5", "Ch1", new int[] {6, 8, 10, 12, 32, 34});
	}
	
	public void Conv_K03_Thugs_Lv5_Ch3_1()
	{
	}
	
	public void Conv_K03_Thugs_Lv5_Ch3_2()
	{
	}
	
	public void Conv_K03_Thugs_Lv5_Ch3_4()
	{
		moneyB = 3;
		// Same replay as choice 2, with moneyB set to 3.
		MAUSL.PlayRows("Conv", "K03_Thugs", "Lv5", "Ch1", new int[] {6, 8, 10, 12, 32, 34});
	}
	
	/*
	 * LEVEL 6 - Julius always starts
	 *
	 */
	public void Conv_K03_Thugs_Lv6()
	{
	}
	
	public void Conv_K03_Thugs_Lv6_Ch1_1()
	{
	}
	
	public void Conv_K03_Thugs_Lv6_Ch1_2()
	{
	}
	
	public void Conv_K03_Thugs_Lv6_Ch1_4()
	{
	}
	
	public void Conv_K03_Thugs_Lv6_Ch1_6()
	{
	}
	
	public void Conv_K03_Thugs_Lv6_Ch2_1()
	{
	}
	
	public void Conv_K03_Thugs_Lv6_Ch2_2()
	{
	}
	
	public void Conv_K03_Thugs_Lv6_Ch2_4()
	{
	}
	
	public void Conv_K03_Thugs_Lv6_Ch2_6()
	{
	}

	public void Conv_K03_Thugs_Lv6_Ch2_8()
	{
	}
	
	public void Conv_K03_Thugs_Lv6_Ch2_10()
	{
	}
	
	public void Conv_K03_Thugs_Lv6_Ch2_12()
	{
	}

	/*
	 * LEVEL 7 - Pauline always starts
	 *
	 */
	public void Conv_K03_Thugs_Lv7()
	{
	}
	
	public void Conv_K03_Thugs_Lv7_Ch1_1()
	{
	}
	
	public void Conv_K03_Thugs_Lv7_Ch1_2()
	{		
	}
	
	public void Conv_K03_Thugs_Lv7_Ch1_4()
	{		
	}
	
	public void Conv_K03_Thugs_Lv7_Ch1_6()
	{
	 	
	}
	
	public void Conv_K03_Thugs_Lv7_Ch1_8()
	{
	}
	
	public void Conv_K03_Thugs_Lv7_Ch2_1()
	{
	}
	
	/// <summary>
	/// Plays the level 6 choice 2 rows except row 1.
	/// </summary>
	public void Conv_K03_Thugs_Lv7_Ch2_2()
	{
		// Remove the money talk (because it will be inserted again, using the correct budget from Pauline)
		MAUSL.PlayRowsBut("Conv", "K03_Thugs", "Lv6", "Ch2", 1);	// Julius and Markus calculations when Pauline takes her half of the money
	}

	/*
	 * LEVEL 8 - Julius always starts
	 *
	 */
	public void Conv_K03_Thugs_Lv8()
	{
	}
	
	public void Conv_K03_Thugs_Lv8_Enable_2()
	{
	}
	
	public void Conv_K03_Thugs_Lv8_Enable_4()
 	{
	}

	public void Conv_K03_Thugs_Lv8_Enable_6()
 	{
	}
	
	public void Conv_K03_Thugs_Lv8_Ch1_1()
	{
	}
	
	public void Conv_K03_Thugs_Lv8_Ch1_2()
	{
	}
	
	public void Conv_K03_Thugs_Lv8_Ch1_4()
	{
	}
	
	public void Conv_K03_Thugs_Lv8_Ch2_1()
	{
	}

	public void Conv_K03_Thugs_Lv8_Ch2_2()
	{
	}
	
	public void Conv_K03_Thugs_Lv8_Ch2_4()
	{
	}

	public void Conv_K03_Thugs_Lv8_Ch2_6()
	{
	}

	/*
	 * LEVEL 9 - Markus always starts
	 *
	 */
	public void Conv_K03_Thugs_Lv9()
	{
	}
	
	public void Conv_K03_Thugs_Lv9_Enable_2()
 	{
	}

	public void Conv_K03_Thugs_Lv9_Enable_4()
 	{
	}

	public void Conv_K03_Thugs_Lv9_Enable_6()
 	{
	}

	public void Conv_K03_Thugs_Lv9_Enable_8()
 	{
	}

	public void Conv_K03_Thugs_Lv9_Enable_10()
 	{
	}

	public void Conv_K03_Thugs_Lv9_Enable_12()
 	{
	}

	// Continue (from moneyA Lv9_E10), now starting from Markus (remixing Lv5_Ch1 with Lv5_Ch2 (2, 4, 6, 8))
	public void Conv_K03_Thugs_Lv9_Enable_14()
 	{
		// Row 12's text goes in before the money phrase, the same order level 5 choice 1 uses.
		// GetMoneyPhrase reads whatever budgets are stored, so unset values give row 14.
		MAUSL.InsertRowsTextOnly("Conv", "K03_Thugs", "Lv5", "Ch1", 12);	// Fastfast in the right moment
		MAUSL.InsertRowsTextOnly("Conv", "K03_Thugs", "Lv5", "Ch1", GetMoneyPhrase());	// Selecting the phrase depending of budgets
	}

	public void Conv_K03_Thugs_Lv9_Enable_20()
 	{
	}

	// Trying to get the INFO_AGREEMENT
	public void Conv_K03_Thugs_Lv9_Enable_21()
	{
		// Runs only while K00_InfoAgreement is NotAvailable. Input is locked, the dialog paused
		// and the balloon hidden, an InventoryClosed listener is added, and the incidents make the
		// agreement item Available. The dialog stays paused until OnInfoAgreementTaken runs.
		if (MAUSL.CheckIncidentState("K00_InfoAgreement", "NotAvailable"))
		{
			MAUSL.LockInputAndHideCursor();
			MAUDialogManager.Instance.Paused = true;
			MAUSL.BallonDialogHide();
			MAUMessaging.AddListener (GameEvent.InventoryClosed, OnInfoAgreementTaken, true);
			MAUSL.SetIncident("K00_InfoPlane", "NotAvailable");
			MAUSL.SetIncident("K00_InfoAgreement", "Available");
		}
	}

	/// <summary>
	/// Lifts the pause and input lock set in Conv_K03_Thugs_Lv9_Enable_21 and returns false so
	/// other subscribers still get the event.
	/// </summary>
	bool OnInfoAgreementTaken(GameEvent gameEvent, object[] param)
	{
		MAUDialogManager.Instance.Paused = false;
		MAUSL.UnlockInputAndShowCursor();
		return false;
	}

	// Fin de conversacion
	public void Conv_K03_Thugs_Lv9_Enable_22()
 	{
		// Turns click-to-exit back on, marks K03_PlaneSolved as Yes and exits once the current row
		// ends.
		MAUWorld.Instance.UIController.ConversationController.ExitWithClickEnabled = true;
		MAUSL.SetIncident("K03_PlaneSolved", "Yes");
		MAUSL.ExecuteOnCurrentRowEnds(new MAUDialogManager.OnCurrentRowEndsType(MAUSL.Conv_Exit));
	}

	public void Conv_K03_Thugs_Lv9_Ch1_2()
	{
	}

	/*
	 * LEVEL 10 (B) - Markus always starts. This conversation is visited after deciding to give the tooth as a gift or not
	 *
	 */
	public void Conv_K03_Thugs_Lv10()
	{
	}
	public void Conv_K03_Thugs_Lv10_Ch1_1()
	{
	}
	public void Conv_K03_Thugs_Lv10_Ch1_2()
	{
	}

	// Remove/keep talks depending of options chosen
	public void Conv_K03_Thugs_Lv10_Ch1_4()
	{
		// AG07
		if (MAUSL.Conv_Option_GetChosenTimes("K03_Thugs", 2, 3) > 0)
			MAUSL.KeepPhrase(4, 6, 14, 16);
	}

	public void Conv_K03_Thugs_Lv10_Ch1_6()
	{
	}

	public void Conv_K03_Thugs_Lv10_Ch1_8()
	{
	}

	// Change between gift and task depending of third tooth taken or not
	public void Conv_K03_Thugs_Lv10_Ch1_10()
	{
		// Reused the K03_Thugs_Lv2_Ch3_12
		MAUSL.InsertRowsTextOnly("Conv", "K03_Thugs", "Lv2", "Ch3", 12);
	}

	public void Conv_K03_Thugs_Lv10_Ch1_12()
	{
	}

	public void Conv_K03_Thugs_Lv10_Ch1_14()
	{
	}

	public void Conv_K03_Thugs_Lv10_Ch1_16()
	{
	}

	/*
	 * LEVEL 10 (A) - Pauline always starts
	 *
	 */
	public void Conv_K03_Thugs_Lv10_Ch2_1()
	{
	}
	
	public void Conv_K03_Thugs_Lv10_Ch2_2()
	{
	}
	
	public void Conv_K03_Thugs_Lv10_Ch2_4()
	{
	}
	
	public void Conv_K03_Thugs_Lv10_Ch2_6()
	{
	}
	
	public void Conv_K03_Thugs_Lv10_Ch2_8()
	{
	}
	
	public void Conv_K03_Thugs_Lv10_Ch2_10()
	{
	}
	
	public void Conv_K03_Thugs_Lv10_Ch2_12()
	{
	}
	
	public void Conv_K03_Thugs_Lv10_Ch2_14()
	{
	}
	
	public void Conv_K03_Thugs_Lv10_Ch2_16()
	{
		// In any K00_3Teeth state other than NotTaken, row 2 of the Lv13 Enable rows is played.
		if (!MAUSL.CheckIncidentState("K00_3Teeth", "NotTaken"))
			MAUSL.PlayRows("Conv", "K03_Thugs", "Lv13", "Enable", 2);
	}
	
	/*
	 * LEVEL 10 (C) - Markus always starts
	 *
	 */
	public void Conv_K03_Thugs_Lv10_Ch3_1()
	{
	}
	
	public void Conv_K03_Thugs_Lv10_Ch3_2()
	{
	}
	
	public void Conv_K03_Thugs_Lv10_Ch3_4()
	{
	}
	
	public void Conv_K03_Thugs_Lv10_Ch3_6()
	{
	}
	
	public void Conv_K03_Thugs_Lv10_Ch3_8()
	{
	}
	
	public void Conv_K03_Thugs_Lv10_Ch3_10()
	{
	}
	
	public void Conv_K03_Thugs_Lv10_Ch3_12()
	{
	}
	
	/*
	 * LEVEL 10 (D) - Pauline always starts
	 *
	 */
	public void Conv_K03_Thugs_Lv10_Ch4_1()
	{
	}
	
	public void Conv_K03_Thugs_Lv10_Ch4_2()
	{
	}
	
	public void Conv_K03_Thugs_Lv10_Ch4_4()
	{
	}
	
	public void Conv_K03_Thugs_Lv10_Ch4_6()
	{
	}
	
	public void Conv_K03_Thugs_Lv10_Ch4_8()
	{
	}
	
	public void Conv_K03_Thugs_Lv10_Ch4_10()
	{		
	}

	/*
	 * LEVEL 11 - Julius always starts, scene for the gift advice
	 *
	 */
	public void Conv_K03_Thugs_Lv11()
	{
	}
	
	public void Conv_K03_Thugs_Lv11_Enable_2()
 	{
	}

	public void Conv_K03_Thugs_Lv11_Enable_4()
 	{
	}
	
	public void Conv_K03_Thugs_Lv11_Enable_6()
 	{
	}
	
	public void Conv_K03_Thugs_Lv11_Enable_8()
 	{
	}

	public void Conv_K03_Thugs_Lv11_Enable_10()
 	{
	}

	public void Conv_K03_Thugs_Lv11_Enable_12()
 	{
	}
	
	public void Conv_K03_Thugs_Lv11_Enable_14()
	{
	}

	public void Conv_K03_Thugs_Lv11_Enable_16()
	{

	}
	
	public void Conv_K03_Thugs_Lv11_Enable_18()
	{
		// VK_ExtractTeeth runs only after the current row ends.
		MAUSL.ExecuteOnCurrentRowEnds(new MAUDialogManager.OnCurrentRowEndsType(VK_ExtractTeeth));
	}

	void VK_ExtractTeeth()
	{
		StartCoroutine(VK_ExtractTeethCoroutine());
	}

	/// <summary>
	/// Steps run in order: lock input, set After3TeethTaken and exit the conversation, then fade
	/// out for half a second. The full-screen video then plays to its end, the veil fades in, and
	/// one second later the inventory listener is added and the teeth incidents are changed.
	/// On3TeethTaken follows when the inventory closes.
	/// </summary>
	IEnumerator VK_ExtractTeethCoroutine()
	{
		MAUSL.LockInputAndHideCursor();
		
		k03.After3TeethTaken = true;
		MAUSL.Conv_Exit ();
		MAUWorld.Instance.Veil.FadeOut();
		yield return new WaitForSeconds(0.5f);
		
		yield return StartCoroutine(MAUSL.ShowVideoFullScreen_Coroutine("VK_ExtractTeeth", true));

		MAUWorld.Instance.Veil.FadeIn();
		yield return new WaitForSeconds(1f);
		MAUMessaging.AddListener (GameEvent.InventoryClosed, On3TeethTaken, true);
		MAUSL.SetIncident("K00_InfoTeeth", "NotAvailable");
		MAUSL.SetIncident("K00_3Teeth", "Taken");
	}

	/// <summary>
	/// Records progress, sets enterToLevel to 12 and reloads this conversation.
	/// Conv_K03_Thugs_OnOpen and Conv_K03_Thugs_Lv1_Enable_2 then jump to the Lv12 rows with the
	/// hero on the left.
	/// </summary>
	bool On3TeethTaken(GameEvent gameEvent, object[] param)
 	{
		MAUSL.SetProgressIncident("KP_GetItemTeeth");
		enterToLevel = 12;
		MAUSL.Conv_Load("Conv_K03_Thugs");
		return false;
	}

	public void Conv_K03_Thugs_Lv11_Ch1_2()
	{

	}

	/*
	 * LEVEL 12 - Julius always starts, SAH: dialog that appears when Pauline gets the third tooth and the player opens this conversation
	 *
	 */
	public void Conv_K03_Thugs_Lv12()
	{
	}
	
	public void Conv_K03_Thugs_Lv12_Enable_2()
	{
	}
	
	public void Conv_K03_Thugs_Lv12_Enable_4()
 	{
	}
	
	public void Conv_K03_Thugs_Lv12_Enable_6()
 	{
		// ExitConvAndFlushDialog runs only after this row ends.
		MAUSL.ExecuteOnCurrentRowEnds(new MAUDialogManager.OnCurrentRowEndsType(ExitConvAndFlushDialog));
	}

	void ExitConvAndFlushDialog()
	{
		// Exits first, then flushes any rows still queued in the dialog manager.
		MAUSL.Conv_Exit();
		MAUDialogManager.Instance.FlushQueue();
	}

	public void Conv_K03_Thugs_Lv12_Ch1_2()
	{
	}

	/*
	 * LEVEL 13 - Pauline always starts, has the tooth, opening the conversation
	 *
	 */
	public void Conv_K03_Thugs_Lv13()
	{
	}
	
	public void Conv_K03_Thugs_Lv13_Enable_2()
	{
	}
	
	public void Conv_K03_Thugs_Lv13_Enable_4()
	{
	}
	
	public void Conv_K03_Thugs_Lv13_Enable_6()
	{
	}
	
	public void Conv_K03_Thugs_Lv13_Enable_8()
	{
	}
	
	public void Conv_K03_Thugs_Lv13_Enable_10()
	{
	}
	
	public void Conv_K03_Thugs_Lv13_Enable_12()
	{
	}
	
	public void Conv_K03_Thugs_Lv13_Ch1_2()
	{
	}
}
