/*
 * Drives one room scene: its public methods are entry points looked up by room, hotspot, trigger
 * and row number, and they adjust the dialog, the viewports and the incident state. On open it
 * fades in, sets Fergus's animator from an incident and picks random alchemy close-ups. Most row
 * handlers count a hotspot's activations and pass even phrase indices to KeepPhrase; those indices
 * match the Enable_N method names. Follow-up work runs through ExecuteOnCurrentRowEnds, so it
 * happens after the current dialog row. The J07 exit is a coroutine that walks the player to the
 * nearest exit point before loading the close-up scene.
 */
using System;
using System.Collections;
using UnityEngine;

public class J01 : MonoBehaviour
{
	/// <summary>
	/// Indices 1 to 5 are assigned to GrandstandHP by the grandstand handlers, so the array needs
	/// at least six entries.
	/// </summary>
	public GameObject[] GrandstandViewports;

	public MAUActionOpenViewport GrandstandHP;

	public Animator FergusAnimator;

	/// <summary>
	/// Five hotspots, each given one viewport from a pair in AlchemyVP; AlchemyVP needs at least
	/// ten entries.
	/// </summary>
	public MAUActionOpenViewport[] AlchemyHP;

	public GameObject[] AlchemyVP;

	/// <summary>
	/// Candidate walk targets for the J07 exit; null entries are skipped.
	/// </summary>
	public Transform[] Exit07Points;

	public void J01_OnOpen()
	{
		MAUWorld.Instance.Veil.FadeIn(0.3f);
		MAUSL.UnlockInputAndShowCursor();
		// The animator bool is set on both branches, so a state left over from an earlier open is
		// always overwritten.
		if (MAUSL.CheckIncidentState("J07_Fergus", "Awaken"))
		{
			this.FergusAnimator.SetBool("IsAwake", true);
		}
		else
		{
			this.FergusAnimator.SetBool("IsAwake", false);
		}
		this.RandomizeAlchemyViewports();
		MAUSL.PlaySound(MAUSoundType.FX, "Y_Left", false, 0f);
		MAUSL.PlaySound(MAUSoundType.Ambience, "Subterraneo", false, 0f);
	}

	private void RandomizeAlchemyViewports()
	{
		// Random.Range(0, 2) on ints returns 0 or 1, so hotspot i gets AlchemyVP[2i] or
		// AlchemyVP[2i+1]; for i = 3 that is index 6 or 7.
		for (int i = 0; i < 5; i++)
		{
			this.AlchemyHP[i].m_Viewport = this.AlchemyVP[i * 2 + UnityEngine.Random.Range(0, 2)];
		}
	}

	public void J01_OnOpen_OnOpen()
	{
		MAUSL.SetIncident("J01_RitualTemple", "Entered", false);
	}

	public void J01_OnOpen_OnOpen_Enable_2()
	{
		// Setting the incident to "Done" makes the door sound and the note progress happen once.
		// Any other state skips phrase 2 and autosaves instead.
		if (MAUSL.GetCurrentIncidentState("J01_EnterAfterVJFalcon") == "Yes")
		{
			MAUSL.PlaySoundOnce(MAUSoundType.FX, "J_PORTAZO_LEJANO", false, 0f, -1f, false);
			MAUSL.SetIncident("J01_EnterAfterVJFalcon", "Done", false);
			MAUSL.ExecuteOnCurrentRowEnds(new MAUDialogManager.OnCurrentRowEndsType(this.J01_OnOpen_OnOpen_Enable_2_Ends));
		}
		else
		{
			MAUSL.SkipDialogPhrase(new int[]
			{
				2
			});
			MAUSavedGamesManager.Instance.AutoSaveSceneChanged();
		}
	}

	public void J01_OnOpen_OnOpen_Enable_2_Ends()
	{
		MAUSL.SetProgressIncident("JP_MultipleFalconTubeNote");
	}

	public void J01_Grandstand()
	{
	}

	public void J01_Grandstand_OnOpen()
	{
	}

	public void J01_Grandstand_OnOpen_Enable_2()
	{
		// Activations 0 to 3 keep times*2 (1 keeps 2, 3 keeps 6). Activation 4 keeps 8 and 10.
		// Activations 5 and 6 keep (times+1)*2, which is 12 and 14.
		int activatedTimes = MAUSL.GetActivatedTimes("Grandstand");
		if (activatedTimes < 7)
		{
			if (activatedTimes < 4)
			{
				MAUSL.KeepPhrase(new int[]
				{
					activatedTimes * 2
				});
			}
			else if (activatedTimes > 4)
			{
				MAUSL.KeepPhrase(new int[]
				{
					(activatedTimes + 1) * 2
				});
			}
			else if (activatedTimes == 4)
			{
				MAUSL.KeepPhrase(new int[]
				{
					8,
					10
				});
			}
		}
		else if (activatedTimes % 5 == 2)
		{
			MAUSL.KeepPhrase(new int[]
			{
				4
			});
		}
		else if (activatedTimes % 5 == 3)
		{
			MAUSL.KeepPhrase(new int[]
			{
				6
			});
		}
		else if (activatedTimes % 5 == 4)
		{
			MAUSL.KeepPhrase(new int[]
			{
				8,
				10
			});
		}
		else if (activatedTimes % 5 == 0)
		{
			MAUSL.KeepPhrase(new int[]
			{
				12
			});
		}
		else if (activatedTimes % 5 == 1)
		{
			MAUSL.KeepPhrase(new int[]
			{
				14
			});
		}
		// The switch to viewport 1 waits until the current row ends, so it does not cut into the
		// line being played.
		MAUSL.ExecuteOnCurrentRowEnds(new MAUDialogManager.OnCurrentRowEndsType(this.ChangeViewport));
	}

	public void ChangeViewport()
	{
		this.GrandstandHP.m_Viewport = this.GrandstandViewports[1];
	}

	public void J01_Grandstand_OnOpen_Enable_4()
	{
		this.GrandstandHP.m_Viewport = this.GrandstandViewports[2];
	}

	public void J01_Grandstand_OnOpen_Enable_6()
	{
		this.GrandstandHP.m_Viewport = this.GrandstandViewports[3];
	}

	public void J01_Grandstand_OnOpen_Enable_8()
	{
		this.GrandstandHP.m_Viewport = this.GrandstandViewports[4];
	}

	public void J01_Grandstand_OnOpen_Enable_10()
	{
	}

	public void J01_Grandstand_OnOpen_Enable_12()
	{
		this.GrandstandHP.m_Viewport = this.GrandstandViewports[5];
	}

	public void J01_Grandstand_OnOpen_Enable_14()
	{
		this.GrandstandHP.m_Viewport = this.GrandstandViewports[1];
	}

	public void J01_Grandstand_OnOpen_BootsCrossbowQuiverArrowHandsaw_2()
	{
	}

	public void J01_Grandstand_OnOpen_BootsCrossbowQuiverArrowHandsaw_4()
	{
	}

	public void J01_DevilGoat()
	{
	}

	public void J01_DevilGoat_OnOpen()
	{
	}

	public void J01_DevilGoat_OnOpen_Enable_2()
	{
		// Even counts keep phrase 4 and odd counts keep phrase 2, so repeated visits alternate
		// between the two.
		if (MAUSL.GetActivatedTimes("DevilGoat") % 2 == 0)
		{
			MAUSL.KeepPhrase(new int[]
			{
				4
			});
		}
		else
		{
			MAUSL.KeepPhrase(new int[]
			{
				2
			});
		}
	}

	public void J01_DevilGoat_OnOpen_Enable_4()
	{
	}

	public void J01_DevilGoat_OnOpen_BootsCrossbowQuiverArrowHandsaw_2()
	{
	}

	public void J01_DevilGoat_OnOpen_Flask_2()
	{
	}

	public void J01_DevilGoat_OnOpen_Radish_2()
	{
	}

	public void J01_Rack()
	{
	}

	public void J01_Rack_OnOpen()
	{
	}

	public void J01_Rack_OnOpen_Enable_2()
	{
		// The first activation keeps nothing extra; later ones keep phrase 2.
		if (MAUSL.GetActivatedTimes("Rack") > 1)
		{
			MAUSL.KeepPhrase(new int[]
			{
				2
			});
		}
	}

	public void J01_Rack_OnOpen_Enable_4()
	{
	}

	public void J01_Rack_OnOpen_Handsaw_2()
	{
	}

	public void J01_Altar()
	{
	}

	public void J01_Altar_OnOpen()
	{
		// The ReelChurch action on the altar is enabled only while the J00_Arrow incident is
		// "NotTaken".
		MAUSL.HotspotActionEnabled("ReelChurch", "Altar_OnOpen", MAUSL.CheckIncidentState("J00_Arrow", "NotTaken"), false);
		MAUSL.OverlapVideoInViewport("VJ_Altar", false, null);
	}

	public void J01_Altar_OnOpen_Enable_2()
	{
		if (MAUSL.GetActivatedTimes("Altar") > 1)
		{
			MAUSL.KeepPhrase(new int[]
			{
				2
			});
		}
	}

	public void J01_Altar_OnOpen_Enable_4()
	{
	}

	public void J01_Altar_OnOpen_ReelChurch_2()
	{
	}

	public void J01_Altar_OnOpen_BootsCrossbowQuiverArrowHandsaw_2()
	{
	}

	public void J01_Altar_OnOpen_BootsCrossbowQuiverArrowHandsaw_4()
	{
	}

	public void J01_Pentagram()
	{
	}

	public void J01_Pentagram_OnOpen()
	{
	}

	public void J01_Pentagram_OnOpen_Enable_2()
	{
		if (MAUSL.GetActivatedTimes("Pentagram") % 2 == 0)
		{
			MAUSL.KeepPhrase(new int[]
			{
				4
			});
		}
		else
		{
			MAUSL.KeepPhrase(new int[]
			{
				2
			});
		}
	}

	public void J01_Pentagram_OnOpen_Enable_4()
	{
	}

	public void J01_Pentagram_OnOpen_Tube_2()
	{
	}

	public void J01_Pentagram_OnOpen_Cape_2()
	{
	}

	public void J01_Well()
	{
	}

	public void J01_Well_OnOpen()
	{
	}

	public void J01_Well_OnOpen_Enable_2()
	{
		// Counts 1 to 3 are special cases. From 4 on, the remainder of 4 picks the video: 4 plays
		// VJ_Well2 with phrase 12, 5 plays VJ_Well3 with phrase 2, and 6 and 7 play VJ_Well4 with
		// phrase 8. A count of 0 falls into the inner else and gets VJ_Well4 with phrase 8.
		int activatedTimes = MAUSL.GetActivatedTimes("Well");
		// This default is used only if no branch below assigns a video.
		string video = "VJ_Well1";
		if (activatedTimes < 4)
		{
			if (activatedTimes == 1)
			{
				video = "VJ_Well1";
				MAUSL.KeepPhrase(new int[]
				{
					2,
					4,
					6
				});
			}
			else if (activatedTimes == 2)
			{
				video = "VJ_Well4";
				MAUSL.KeepPhrase(new int[]
				{
					8
				});
			}
			else
			{
				video = "VJ_Well4";
				MAUSL.KeepPhrase(new int[]
				{
					8
				});
			}
		}
		else if (activatedTimes % 4 == 0)
		{
			video = "VJ_Well2";
			MAUSL.KeepPhrase(new int[]
			{
				12
			});
		}
		else if (activatedTimes % 4 == 1)
		{
			video = "VJ_Well3";
			MAUSL.KeepPhrase(new int[]
			{
				2
			});
		}
		else if (activatedTimes % 4 == 2)
		{
			video = "VJ_Well4";
			MAUSL.KeepPhrase(new int[]
			{
				8
			});
		}
		else if (activatedTimes % 4 == 3)
		{
			video = "VJ_Well4";
			MAUSL.KeepPhrase(new int[]
			{
				8
			});
		}
		// The flag is cleared both right after the video starts and again in the finish callback.
		MAUSL.OverlapVideoInViewport(video, MAUViewportManager.Instance.CurrentViewport, false, new MAUVideoPlayer.OnVideoFinished(this.OnVideoWellFinished));
		MAUViewportManager.Instance.AvoidCloseViewportWithClick = false;
	}

	private void OnVideoWellFinished()
	{
		MAUViewportManager.Instance.AvoidCloseViewportWithClick = false;
	}

	public void J01_Well_OnOpen_Enable_4()
	{
	}

	public void J01_Well_OnOpen_Enable_6()
	{
		MAUSL.ExecuteOnCurrentRowEnds(new MAUDialogManager.OnCurrentRowEndsType(this.GetInfoWellOnRowEnds));
	}

	private void GetInfoWellOnRowEnds()
	{
		// Input is locked before the listener that unlocks it is registered, so the unlock comes
		// when the inventory animation ends.
		MAUSL.LockInputAndHideCursor();
		MAUInventoryManager.Instance.DontCloseInventoryNextTime = true;
		MAUMessaging.AddListener(GameEvent.InventoryItemsAnimationEnds, new MAUMessaging.Callback(MAUSL.UnlockInputAndShowCursorOnEvent), true);
		MAUSL.SetIncident("J00_InfoWell", "Available", false);
	}

	public void J01_Well_OnOpen_Enable_8()
	{
	}

	public void J01_Well_OnOpen_Enable_10()
	{
	}

	public void J01_Well_OnOpen_Enable_12()
	{
	}

	public void J01_Well_OnOpen_BootsCrossbowQuiverArrowHandsawRadishCapeTubeGloveFlaskNoteChurch_2()
	{
	}

	public void J01_Well_OnOpen_ReelChurchLeatherStripes_2()
	{
	}

	public void J01_Well_OnOpen_ReelChurchLeatherStripes_4()
	{
	}

	public void J01_Well_OnOpen_Ring_2()
	{
	}

	public void J01_Well_OnOpen_Marble_2()
	{
	}

	public void J01_Well_OnOpen_Marble_4()
	{
		MAUSL.SetIncident("J00_Marble", "NotTaken", false);
	}

	public void J01_WallY()
	{
	}

	public void J01_WallY_OnOpen()
	{
	}

	public void J01_WallY_OnOpen_Enable_2()
	{
		int activatedTimes = MAUSL.GetActivatedTimes("WallY");
		if (activatedTimes == 1)
		{
			MAUSL.KeepPhrase(new int[]
			{
				2
			});
		}
		else if (activatedTimes == 2)
		{
			MAUSL.KeepPhrase(new int[]
			{
				4,
				6
			});
		}
		else if (activatedTimes % 2 == 1)
		{
			MAUSL.KeepPhrase(new int[]
			{
				2
			});
		}
		else
		{
			MAUSL.KeepPhrase(new int[]
			{
				4
			});
		}
	}

	public void J01_WallY_OnOpen_Enable_4()
	{
	}

	public void J01_WallY_OnOpen_Enable_6()
	{
	}

	public void J01_Alchemy1()
	{
	}

	public void J01_Alchemy1_OnOpen()
	{
	}

	public void J01_Alchemy1_OnOpen_Enable_2()
	{
		// int.Parse throws if the incident state is not a number.
		int num = int.Parse(MAUSL.GetCurrentIncidentState("J01_AlchemySymbols"));
		// The counter goes up one step per activation: state 0 keeps phrase 2 and is saved as "1",
		// and state 4 keeps phrase 10 and is saved as "5".
		if (num < 5)
		{
			MAUSL.KeepPhrase(new int[]
			{
				(num + 1) * 2
			});
			MAUSL.SetIncident("J01_AlchemySymbols", string.Empty + (num + 1).ToString(), true);
		}
		else
		{
			// Once the counter reaches 5, Random.Range(1, 6) yields 1 to 5, so a random phrase
			// from 2 to 10 is kept.
			MAUSL.KeepPhrase(new int[]
			{
				UnityEngine.Random.Range(1, 6) * 2
			});
		}
		// The close-ups are shuffled again after the row ends, so the next alchemy visit may show
		// the other viewport of each pair.
		MAUSL.ExecuteOnCurrentRowEnds(new MAUDialogManager.OnCurrentRowEndsType(this.RandomizeAlchemyViewports));
	}

	public void J01_Alchemy1_OnOpen_Enable_4()
	{
	}

	public void J01_Alchemy1_OnOpen_Enable_6()
	{
	}

	public void J01_Alchemy1_OnOpen_Enable_8()
	{
	}

	public void J01_Alchemy1_OnOpen_Enable_10()
	{
	}

	public void J01_Alchemy2()
	{
	}

	public void J01_Alchemy2_OnOpen()
	{
	}

	public void J01_Alchemy2_OnOpen_Enable_90()
	{
		// Plays Alchemy1's rows 2 to 10, so this hotspot shares Alchemy1's dialog table.
		MAUSL.PlayRows("J01", "Alchemy1", "OnOpen", "Enable", new int[]
		{
			2,
			4,
			6,
			8,
			10
		});
	}

	public void J01_Alchemy3()
	{
	}

	public void J01_Alchemy3_OnOpen()
	{
	}

	public void J01_Alchemy3_OnOpen_Enable_90()
	{
		MAUSL.PlayRows("J01", "Alchemy1", "OnOpen", "Enable", new int[]
		{
			2,
			4,
			6,
			8,
			10
		});
	}

	public void J01_Alchemy4()
	{
	}

	public void J01_Alchemy4_OnOpen()
	{
	}

	public void J01_Alchemy4_OnOpen_Enable_90()
	{
		MAUSL.PlayRows("J01", "Alchemy1", "OnOpen", "Enable", new int[]
		{
			2,
			4,
			6,
			8,
			10
		});
	}

	public void J01_Alchemy5()
	{
	}

	public void J01_Alchemy5_OnOpen()
	{
	}

	public void J01_Alchemy5_OnOpen_Enable_90()
	{
		MAUSL.PlayRows("J01", "Alchemy1", "OnOpen", "Enable", new int[]
		{
			2,
			4,
			6,
			8,
			10
		});
	}

	public void J01_ExitJ02()
	{
		this.FadeSounds();
	}

	public void J01_ExitJ03()
	{
		this.FadeSounds();
	}

	public void J01_ExitJ07()
	{
		base.StartCoroutine(this.ExitJ07());
	}

	private IEnumerator ExitJ07()
	{
		Transform nearExit = null;
		float minDistance = float.MaxValue;
		// The nearExit null test makes the first valid point win even when its distance equals
		// float.MaxValue.
		for (int i = 0; i < this.Exit07Points.Length; i++)
		{
			if (!(this.Exit07Points[i] == null))
			{
				// Distance ignores height, so the nearest point is judged on the horizontal plane.
				float distance = MAUWorld.Instance.CurrentPlayer.DistanceToWithoutHeight(this.Exit07Points[i].position);
				if (nearExit == null || minDistance > distance)
				{
					minDistance = distance;
					nearExit = this.Exit07Points[i];
				}
			}
		}
		// Input stays locked through the walk and the fade; no unlock happens before the scene
		// opens.
		MAUSL.LockInputAndHideCursor();
		if (nearExit != null)
		{
			yield return base.StartCoroutine(MAUSL.Character_Goto_Coroutine("PLAYER", nearExit));
			MAUSL.Character_RotateTowards("PLAYER", nearExit);
			MAUWorld.Instance.Veil.FadeOut(0.3f, 0f);
			// The wait equals the 0.3 s fade, so sounds fade and the scene opens after the screen
			// has gone dark.
			yield return new WaitForSeconds(0.3f);
			this.FadeSounds();
			// A point whose name contains "Right" opens the close-up with suffix 1, and any other
			// point with suffix 2.
			MAUSL.OpenScene("J07_CloseUpRitualTemple|" + ((!nearExit.gameObject.name.Contains("Right")) ? 2 : 1), false);
		}
		else
		{
			MAUWorld.Instance.Veil.FadeOut(0.3f, 0f);
			yield return new WaitForSeconds(0.3f);
			this.FadeSounds();
			// With no usable exit point, the player does not walk, and the scene opens with suffix
			// 1.
			MAUSL.OpenScene("J07_CloseUpRitualTemple|1", false);
		}
		yield break;
	}

	private void FadeSounds()
	{
		// Fades the Y_Left effect started on open, then plays the Subterraneo ambience call again
		// with the same arguments used on open.
		MAUSL.FadeSound(MAUSoundType.FX, "Y_Left", 0f, 1f);
		MAUSL.PlaySound(MAUSoundType.Ambience, "Subterraneo", false, 0f);
	}
}
