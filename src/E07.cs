/*
 * Scene logic for the library room. It drives the painting door's animators from incident states,
 * runs the painting zoom, chooses dialog phrases, and plays the key outro. Dialog and hotspot rows
 * call the public methods by name, and most of those methods are empty. Three methods share the
 * painting zoom state, zoomIn and backupTransform: the Enable_2 zoom, the gamepad Cancel handler
 * and the viewport-close handler. Entering the room starts the JohnEnters walk. Using the key
 * after the compass starts E07Outro, which chains videos, animator flags and fixed waits, then
 * opens another scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class E07 : MonoBehaviour {			
	#region DEBUG
	/// <summary>
	/// When true, E07_OnOpen_OnOpen sets the door's Lock incident and marks the scriptorium key as
	/// Taken before John walks in.
	/// </summary>
	bool DEBUG_E07 = false;	
	#endregion
	#region Movements for the E07 scenes
	/// <summary>
	/// Target that John walks to in JohnEnters.
	/// </summary>
	public Transform johnEntersPoint;
	#endregion

	#region Movement for the painting zoom
	/// <summary>
	/// MovementLocked is set to true while the painting is zoomed in. It is released both by
	/// gamepad Cancel and when the viewport closes.
	/// </summary>
	public MAUViewportPanning2DController painting2DController;
	public GameObject paintingContent;
	/// <summary>
	/// Holds the painting's pre-zoom position, rotation and scale. The viewport-close handler
	/// copies these values back, and the Cancel tween moves the painting back to this transform.
	/// </summary>
	public Transform backupTransform;
	/// <summary>
	/// Target of the 0.5 s zoom tween and the start of the Cancel tween.
	/// </summary>
	public Transform zoomToLock;
	/// <summary>
	/// Applied only to the zoom-in tween; the Cancel tween back is started without it.
	/// </summary>
	public AnimationCurve animCurve;
	#endregion	
	
	/// <summary>
	/// Assigned to the sound controller only while the outro video plays, then cleared.
	/// </summary>
	public AudioReverbZone m_reverb;
	

	/// <summary>
	/// True from zoom-in until Cancel or viewport close. A second Enable_2 is ignored while it is
	/// set, which keeps backupTransform from being overwritten with the zoomed transform.
	/// </summary>
	private bool zoomIn;
	public void E07_OnOpen () {
		// Both branches keep CanOpen false. If the Plaque incident is set, the door stays closed
		// with the gear disabled; otherwise it idles with the gear open.
		if (MAUSL.CheckIncidentState("E07_PaintingDoor", "Plaque")) {
			MAUSL.SetAnimParameter("PaintingDoor","CanOpen","B","False");
			MAUSL.SetAnimParameter("PaintingDoor","CanOpenGear","B","False");
			MAUSL.SetAnimState("PaintingDoor", "Idle Closed");
		} else {
			MAUSL.SetAnimParameter("PaintingDoor","CanOpen","B","False");
			MAUSL.SetAnimParameter("PaintingDoor","CanOpenGear","B","True");
			MAUSL.SetAnimState("PaintingDoor", "Gear Open Idle");
		}
				
		#region SOUNDS
		// Library ambience is brought to full volume over 1 s, and the blizzard ambience to 0.2
		// and panned.
		MAUSL.FadeSound(MAUSoundType.Ambience,"Ambiente_Library",1f,1);
		MAUSL.FadeSound(MAUSoundType.Ambience,"Ambiente_Ventisca",0.2f,1);
		MAUSL.PanSound(MAUSoundType.Ambience,"Ambiente_Ventisca",0.5f);	
		#endregion
	}
	public void E07_OnOpen_OnOpen () {					
		// Debug shortcut that puts the door and key straight into the state the key outro
		// requires.
		if (DEBUG_E07) {
			MAUSL.SetIncident("E07_PaintingDoor","Lock",false);
			((MAUIncidentObject)MAUWorld.Instance.GetIncident("E00_KeyScriptorium")).__SetCurrentStatusDEBUG("Taken");
		}		
        	
		StartCoroutine(JohnEnters());
	}
	public void E07_OnOpen_OnOpen_Enable_2 () {		
		// The first entry fades in over 2 s, sets Entered at once and records progress when the
		// row ends. Later entries fade in over 0.3 s and skip phrase 2.
		if (MAUSL.CheckIncidentState("E07_Screen","Entered")) {
			MAUWorld.Instance.Veil.FadeIn(.3f);			
			MAUSL.SkipDialogPhrase(2);
		} else {
			MAUWorld.Instance.Veil.FadeIn(2);
			MAUSL.SetIncident("E07_Screen","Entered",false);
			
			// Deferred so that the visit is recorded only after the current dialog row finishes.
			MAUSL.ExecuteOnCurrentRowEnds(E07_OnOpen_OnOpen_Enable_2_Ends);
		}		
	}
	public void E07_OnOpen_OnOpen_Enable_2_Ends () {
		MAUSL.SetProgressIncident("EP_VisitedE07");
	}
		
		IEnumerator JohnEnters () {
		// Input stays locked for the whole walk and is given back only after MeshBlock is enabled
		// again.
		MAUSL.LockInputAndHideCursor();
		
		// Disable the mesh block to be able to character arrives to the point
		MAUSL.DisableGameObject("MeshBlock", false);
		yield return StartCoroutine(MAUSL.Character_Goto_Coroutine("John_Scriptorium_Prefab",johnEntersPoint));
				
		// Enable the mesh block
		MAUSL.EnableGameObject("MeshBlock"); 
		MAUSL.UnlockInputAndShowCursor();


		// Autosave when McGuffin ends and the player has a new mission
		int activatedTimes = MAUSL.GetActivatedTimes("OnOpen");
		// No autosave happens at a count of 1. From a count of 2 onward, each entry autosaves.
		if (activatedTimes > 1) {
			MAUSavedGamesManager.Instance.AutoSaveSceneChanged();
		}
	}
	
	#region Hotspot Scripts		
	public void E07_PaintingDoor ()	{}
		public void E07_PaintingDoor_OnOpen () {			
			// The chisel can be used on the plaque lock only while the Plaque incident is not set.
			// The viewport mesh then mirrors the door states chosen in E07_OnOpen.
			MAUSL.HotspotActionEnabled("Chisel","PaintingDoor_PlaqueLock", !MAUSL.CheckIncidentState("E07_PaintingDoor","Plaque"));
			if (MAUSL.CheckIncidentState("E07_PaintingDoor","Plaque")) {
				MAUSL.SetAnimParameter("PaintingDoor_Mesh_Viewport","CanOpen","B","False");
				MAUSL.SetAnimParameter("PaintingDoor_Mesh_Viewport","CanOpenGear","B","False");
				MAUSL.SetAnimState("PaintingDoor_Mesh_Viewport", "Idle Closed");				
			} else {
				MAUSL.SetAnimParameter("PaintingDoor_Mesh_Viewport","CanOpen","B","False");
				MAUSL.SetAnimParameter("PaintingDoor_Mesh_Viewport","CanOpenGear","B","True");
				MAUSL.SetAnimState("PaintingDoor_Mesh_Viewport", "Gear Open Idle");				
			}
		}
		public void E07_PaintingDoor_OnOpen_Enable_2 () {}				
		
		public void E07_PaintingDoor_PlaqueLock () {}
			public void E07_PaintingDoor_PlaqueLock_Enable_2 () {
				

				// Zoom-in: back up the transform, tween 0.5 s to zoomToLock, lock panning, set the
				// flag, then subscribe the three handlers below.
				if (!zoomIn) 
				{
					// Must run before the tween starts so that the unzoomed transform is the one
					// saved.
					backupTransform.position = paintingContent.transform.position;
					backupTransform.rotation = paintingContent.transform.rotation;
					backupTransform.localScale = paintingContent.transform.localScale;

					TweenTransform tweenTransform = TweenTransform.Begin(paintingContent, 0.5f, zoomToLock);
					tweenTransform.animationCurve = animCurve;

					painting2DController.MovementLocked = true;


					zoomIn = true;

					// Dialog end shows the inventory. Viewport close restores the painting.
					// Gamepad input is handled at Highest priority so that Cancel can undo the
					// zoom.
					MAUMessaging.AddListener(GameEvent.DialogEnds,ShowInventoryOnDialogEnds,true);
					MAUMessaging.AddListener(GameEvent.ViewportCloseAnimationEnds,OnViewportClosed,false);
					MAUMessaging.AddListener(GameEvent.GamepadButtonPressed, OnGamepadButtonPressed, MAUMessaging.Priority.Highest,false);
				}
			}
		
				bool ShowInventoryOnDialogEnds(GameEvent gameEvent, object[] param) {
					MAUInventoryManager.Instance.CurrentInventory.Show(true,0);
					return false;
				}

				bool OnGamepadButtonPressed(GameEvent gameEvent, object[] param) {
					// While a dialog shows, while the input semaphore is not green, or while input
					// is locked, every button is ignored and false is returned.
					if (MAUDialogManager.Instance.IsShowingDialog || !MAUWorld.Instance.InputSemaphoreIsGreen || MAUWorld.Instance.LockInput) {
							return false;
					}

					// param[0] holds the button as a boxed int, so it is unboxed to int before the
					// cast to the enum.
					MAUGamePadButton btn = (MAUGamePadButton)(int)param[0];

					if (btn == MAUGamePadButton.Cancel) {

						painting2DController.MovementLocked = false;

						// Tweens the painting back from zoomToLock to the saved transform over 0.5
						// s. Panning is unlocked first, so it is free again while the tween runs.
						TweenTransform.Begin(paintingContent, 0.5f,  zoomToLock,backupTransform);
						
						// Remove the listener if user pressed b button before the viewport is completely close
						MAUMessaging.RemoveListener(GameEvent.ViewportCloseAnimationEnds,OnViewportClosed);
						MAUMessaging.RemoveListener(GameEvent.GamepadButtonPressed, OnGamepadButtonPressed);
						
						// Hide inventory when button cancel was pressed
						MAUInventoryManager.Instance.CurrentInventory.Show(false,0);

						// Reset the flag
						zoomIn = false;

						// Only Cancel returns true; every other path returns false.
						return true;
					}					
					return false;
				}	

				/// <summary>
				/// Unlike Cancel, this snaps the painting back instantly with no tween. Both exits
				/// leave panning unlocked, both listeners removed and zoomIn false.
				/// </summary>
				bool OnViewportClosed(GameEvent gameEvent, object[] param) {
					MAUMessaging.RemoveListener(GameEvent.ViewportCloseAnimationEnds,OnViewportClosed);
					MAUMessaging.RemoveListener(GameEvent.GamepadButtonPressed, OnGamepadButtonPressed);
					paintingContent.transform.position = backupTransform.position;
					paintingContent.transform.rotation = backupTransform.rotation;
					paintingContent.transform.localScale = backupTransform.localScale;
					painting2DController.MovementLocked = false;
					zoomIn = false;
					return false;
				}

			public void E07_PaintingDoor_PlaqueLock_Enable_4 () {}
			
			public void E07_PaintingDoor_PlaqueLock_Compass_2 () {
				// With the Lock incident already set, only phrase 4 is kept; otherwise phrases 2
				// and 3 are kept.
				if (MAUSL.CheckIncidentState("E07_PaintingDoor","Lock")) {
					MAUSL.KeepPhrase(4);
				} else {
					MAUSL.KeepPhrase(2,3);				
				}
			}
			/// <summary>
			/// Input is locked and the inventory hidden for the video. The gear is enabled on both
			/// door animators before the video overlays the viewport.
			/// </summary>
			public void E07_PaintingDoor_PlaqueLock_Compass_3 () {
				
				MAUSL.LockInputAndHideCursor();
				MAUInventoryManager.Instance.CurrentInventory.Show(false);
				MAUSL.SetAnimParameter("PaintingDoor","CanOpenGear","B","True");
				MAUSL.SetAnimParameter("PaintingDoor_Mesh_Viewport","CanOpenGear","B","True");
				MAUSL.OverlapVideoInViewport("VE_PaintingDoorCompass", true, OnVE_PaintingDoorCompassEnds);
			}
				
				/// <summary>
				/// Runs when the compass video ends. It sets Lock, which
				/// E07_PaintingDoor_PlaqueLock_KeyScriptorium_2 requires, refreshes the chisel
				/// action, and gives back the input and inventory taken in Compass_3.
				/// </summary>
				void OnVE_PaintingDoorCompassEnds() {
					
					MAUSL.SetIncident("E07_PaintingDoor","Lock",false);
					MAUSL.HotspotActionEnabled("Chisel","PaintingDoor_PlaqueLock", !MAUSL.CheckIncidentState("E07_PaintingDoor","Plaque"));
					
					MAUInventoryManager.Instance.UseWindowController.CloseAllItemToUseWithWindows();
					MAUSL.UnlockInputAndShowCursor();
					MAUInventoryManager.Instance.CurrentInventory.Show();
					
					MAUSL.SetProgressIncident("EP_MultiplePaintingPlaqueCompass");	
				}
		
		
			public void E07_PaintingDoor_PlaqueLock_Compass_4 () {}
			public void E07_PaintingDoor_PlaqueLock_Chisel_2 () {}
			public void E07_PaintingDoor_PlaqueLock_Glasses_2 () {}		
			public void E07_PaintingDoor_PlaqueLock_KeyScriptorium_2 () {
				// The key only has an effect once the compass has set Lock; without Lock nothing
				// is kept and no outro starts.
				if (MAUSL.CheckIncidentState("E07_PaintingDoor","Lock")) {
					MAUSL.KeepPhrase(2);

					MAUSL.LockInputAndHideCursor();
					StartCoroutine(E07Outro());
				}
			}

				/// <summary>
				/// The outro runs strictly in sequence. Fixed waits of 0.5, 0.5, 2, 3, 3 and 7 s
				/// add up to 16 s before the spy viewport opens. After that viewport closes, there
				/// is a 1 s fade, then the full-screen video, then the scene change.
				/// </summary>
				IEnumerator E07Outro () {
					MAUInventoryManager.Instance.CurrentInventory.Show(false);
					yield return StartCoroutine(MAUSL.OverlapVideoInViewport_Coroutine("VE_PaintingDoorKey", false));
			
					MAUSL.CloseAllItemToUseWithWindows();
					yield return new WaitForSeconds(0.5f);	
	
					MAUSL.CloseAllViewports();
					yield return new WaitForSeconds(0.5f);
		
					// Door opens by its normal route, with the gear disabled on both the door and
					// its viewport mesh.
					MAUSL.SetAnimParameter("PaintingDoor","CanOpen","B","True");
					MAUSL.SetAnimParameter("PaintingDoor","CanOpenGear","B","False");
					MAUSL.SetAnimParameter("PaintingDoor_Mesh_Viewport","CanOpenGear","B","False");
					yield return new WaitForSeconds(2f);
	
					MAUSL.SetAnimParameter("John_Scriptorium_Prefab","IsE07GoingUpstairs","B","True");
					yield return new WaitForSeconds(3f);	
		
					// The painting door boards up again
					MAUSL.SetAnimParameter("PaintingDoor","CanOpen","B","False");
					yield return new WaitForSeconds(3f);
		
					// Toribio spies john
					MAUSL.SetAnimParameter("Toribio","IsSpyingJohn","B","True");
					yield return new WaitForSeconds(7f);
					
					MAUSL.OpenViewport("VE_ToribioSpyJohn",true, false, true);					
					// Polls once per frame until the spy viewport has been closed.
					while (MAUViewportManager.Instance.CurrentViewport != null) {
						yield return null;	
					}
					MAUWorld.Instance.Veil.FadeOut(.8f);
					yield return new WaitForSeconds(1f);
					
					// Fade out the sound
					MAUSL.FadeSound(MAUSoundType.Ambience, "Ambiente_Library", 0, 1);
					MAUSL.FadeSound(MAUSoundType.Ambience, "Ambiente_Ventisca", 0, 1);
					// The music fades over 4 s, longer than the 1 s ambience fades.
					MAUSL.FadeSound(MAUSoundType.Music, "Scriptorium", 0, 4);

					// Activate reverb zone
					MAUWorld.Instance.SoundController.reverbZone =  m_reverb;
					
					// Play the top video
					yield return StartCoroutine(MAUSL.ShowVideoFullScreen_Coroutine("VE_Outro", true, string.Empty, string.Empty, string.Empty));
					
					// Deactivate reverb zone
					MAUWorld.Instance.SoundController.reverbZone = null;
					
					// Input locked in E07_PaintingDoor_PlaqueLock_KeyScriptorium_2 is not unlocked
					// anywhere in this coroutine before the next scene opens.
					MAUWorld.Instance.Veil.FadeOut(.3f);
					MAUSL.OpenScene("D03_InsideEnd|0", true);
					
				}
			public void E07_PaintingDoor_PlaqueLock_KeyScriptorium_4 () {}
			
		public void E07_PaintingDoor_Spikes () {}
 			public void E07_PaintingDoor_Spikes_Enable_2 () {}			
 			public void E07_PaintingDoor_Spikes_Glasses_2 () {}
			
		public void E07_PaintingDoor_Fire () {}
			public void E07_PaintingDoor_Fire_Enable_2 () {
				// Alternates by parity of the activation count. A count of 0 keeps phrases 2 and
				// 4, 1 keeps phrase 6, 2 keeps 2 and 4 again, and so on.
				int activatedTimes = MAUSL.GetActivatedTimes("PaintingDoor_Fire");
				switch (activatedTimes%2) {
					case 0:
						MAUSL.KeepPhrase(2,4);
						break;
					case 1:
						MAUSL.KeepPhrase(6);
						break;
				}
			}
					public void E07_PaintingDoor_Fire_Enable_4 () {}
					public void E07_PaintingDoor_Fire_Enable_6 () {}
			
			public void E07_PaintingDoor_Fire_Glasses_2 () {}			
			
						
		public void E07_Font () {}
			public void E07_Font_OnOpen () {
				// Compass, glasses and salt can be used on the silver plaque only while the salt
				// step is NotDone.
				MAUSL.HotspotActionEnabled("Compass","Font_SilverPlaque",MAUSL.CheckIncidentState("E07_Font_SilverPlaqueSalt","NotDone"));
				MAUSL.HotspotActionEnabled("Glasses","Font_SilverPlaque",MAUSL.CheckIncidentState("E07_Font_SilverPlaqueSalt","NotDone"));
				MAUSL.HotspotActionEnabled("Salt","Font_SilverPlaque",MAUSL.CheckIncidentState("E07_Font_SilverPlaqueSalt","NotDone"));
				LaunchWaterSound();
			}
				private void LaunchWaterSound () {
					// Only after the salt step is Done: the water ambience fades in to 0.5 over
					// 0.2 s, and a listener is added to fade it out when the viewport close
					// animation ends.
					if (MAUSL.GetCurrentIncidentState("E07_Font_SilverPlaqueSalt") == "Done") {					
						MAUSL.FadeSound(MAUSoundType.Ambience,"Ambiente_Water",0.5f, 0.2f);
						MAUMessaging.AddListener(GameEvent.ViewportCloseAnimationEnds,OnViewportCloseAnimationEnds,true);
					}
				}
				
				bool OnViewportCloseAnimationEnds (GameEvent gameEvent, object[] param) {
					MAUSL.FadeSound(MAUSoundType.Ambience, "Ambiente_Water", 0, .2f);
					return false;
				}
				
			public void E07_Font_OnOpen_Enable_2 () {}
			
			public void E07_Font_SilverPlaque () {}
				public void E07_Font_SilverPlaque_Enable_2 () {}
				public void E07_Font_SilverPlaque_Enable_4 () {}
				public void E07_Font_SilverPlaque_Enable_6 () {}
				public void E07_Font_SilverPlaque_Enable_8 () {}
				public void E07_Font_SilverPlaque_Salt_2 () {}
				/// <summary>
				/// The three actions are refreshed after the incident is set to Done, so NotDone
				/// reads false and all three are disabled.
				/// </summary>
				public void E07_Font_SilverPlaque_Salt_90 () {
					MAUSL.SetIncident("E07_Font_SilverPlaqueSalt","Done",false);
					MAUSL.SetIncident("E00_Salt","TakenEmpty",false);
					MAUSL.HotspotActionEnabled("Compass","Font_SilverPlaque",MAUSL.CheckIncidentState("E07_Font_SilverPlaqueSalt","NotDone"),false);
					MAUSL.HotspotActionEnabled("Glasses","Font_SilverPlaque",MAUSL.CheckIncidentState("E07_Font_SilverPlaqueSalt","NotDone"),false);
					MAUSL.HotspotActionEnabled("Salt","Font_SilverPlaque",MAUSL.CheckIncidentState("E07_Font_SilverPlaqueSalt","NotDone"),false);
					
					MAUSL.SetProgressIncident("EP_MultipleFontSalt");
					LaunchWaterSound();
				}
				public void E07_Font_SilverPlaque_Compass_2 () {}
				public void E07_Font_SilverPlaque_Compass_4 () {}
				public void E07_Font_SilverPlaque_Chisel_2 () {
					// Before salt only phrase 2 is kept; after salt phrases 4 and 90 are kept.
					if (MAUSL.CheckIncidentState("E07_Font_SilverPlaqueSalt","NotDone")) {
						MAUSL.KeepPhrase(2);
					} else {
						MAUSL.KeepPhrase(4,90);
					}
				}
					public void E07_Font_SilverPlaque_Chisel_4 () {						
						MAUSL.LockInputAndHideCursor();
						// Input is locked for the video; when the video ends, the dialog advances
						// to its next row.
						MAUSL.OverlapVideoInViewport("VE_FontChisel", true, MAUSL.GoToNextDialogRow);
					}
					
					public void E07_Font_SilverPlaque_Chisel_90 () {
						// Registered before the item is given. When the inventory next closes,
						// input locked in Chisel_4 is unlocked and every viewport is closed.
						MAUMessaging.AddListener(GameEvent.InventoryClosed,delegate(GameEvent gameEvent, object[] param) {
                                MAUSL.UnlockInputAndShowCursor();
                                MAUSL.CloseAllViewports();
                                return false;
                            }
						,true);
						MAUSL.GetItem("Font_SilverPlaque");
						MAUSL.SetProgressIncident("EP_GetItemSilverPlaque");						
					}
				
				public void E07_Font_SilverPlaque_Glasses_2 () {}
				
			public void E07_Font_Shield () {}
				public void E07_Font_Shield_Enable_2 () {}
				public void E07_Font_Shield_Chisel_2 () {}
				public void E07_Font_Shield_Glasses_2 () {}	
				
		public void E07_Ring () {}
			public void E07_Ring_OnOpen () {}
				public void E07_Ring_OnOpen_Enable_2 () {}
				public void E07_Ring_OnOpen_Enable_4 () {
					MAUSL.OverlapVideoInViewport("VE_JohnKidDungeon", false);
				}
				
			public void E07_Ring_Ring () {}
				public void E07_Ring_Ring_Enable_2 () {}
				public void E07_Ring_Ring_Whip_2 () {}
				public void E07_Ring_Ring_RopeRopeWhip_2 () {}	

		public void E07_Torchlamp1 () {}
			public void E07_Torchlamp1_OnOpen () {}
				public void E07_Torchlamp1_OnOpen_Enable_2 () {
					// Phrase 2 is kept only if the font was never opened and the salt step is
					// still NotDone; otherwise it is skipped.
					if (MAUSL.GetActivatedTimes("Font_OnOpen") == 0 && MAUSL.CheckIncidentState("E07_Font_SilverPlaqueSalt","NotDone")) {
						MAUSL.KeepPhrase(2);
					} else {
						MAUSL.SkipDialogPhrase(2);
					}
				}
				public void E07_Torchlamp1_OnOpen_Enable_4 () {
					MAUSL.OpenViewport("Giuseppe_VP",true, false, true);
				}
				public void E07_Torchlamp1_OnOpen_Enable_6 () {}
				public void E07_Torchlamp1_OnOpen_Enable_8 () {}
				public void E07_Torchlamp1_OnOpen_Enable_10 () {
					// The viewport opens only after the current row ends, not while it is still
					// playing.
					MAUSL.ExecuteOnCurrentRowEnds(E07_Torchlamp1_OnOpen_Enable_10_Ends);			
				}
					void E07_Torchlamp1_OnOpen_Enable_10_Ends () {
						// The viewport name is built from the current hotspot rather than fixed;
						// for a hotspot named Torchlamp1 it is Torchlamp1_VP.
						MAUSL.OpenViewport(MAUHotspotManager.
						                   Instance.currentHotspot.Name+"_VP",true, false, true);
					}
				
		public void E07_Torchlamp2 () {}
			public void E07_Torchlamp2_OnOpen () {}	
				public void E07_Torchlamp2_OnOpen_Enable_90 () {
					// Replays Torchlamp1's OnOpen rows instead of keeping its own copy of them.
					MAUSL.PlayRows("E07","Torchlamp1","OnOpen","Enable");
				}
		
			
		public void E07_ExitE03 () {
			StartCoroutine(ExitE03());
		}
		/// <summary>
		/// Same walk pattern as JohnEnters, with ExitE03's player position as the target. The 0.3 s
		/// wait matches the veil fade, so the scene opens once the screen is dark.
		/// </summary>
		IEnumerator ExitE03 () {
			MAUSL.LockInputAndHideCursor();
			
			// Disable the mesh block to be able to character arrives to the point
			MAUSL.DisableGameObject("MeshBlock", false);
			yield return StartCoroutine(MAUSL.Character_Goto_Coroutine("John_Scriptorium_Prefab",MAUHotspotManager.Instance.GetHotspot("ExitE03").PlayerPositionTransform));
			
			// Enable the mesh block
			MAUSL.EnableGameObject("MeshBlock");
			MAUWorld.Instance.Veil.FadeOut(.3f);
			yield return new WaitForSeconds(.3f);
			// Ambience fades are started after the scene-open call, each lasting 1 s.
			MAUSL.OpenScene("E03_Corridor|3", false);
			MAUSL.FadeSound(MAUSoundType.Ambience, "Ambiente_Library", 0, 1);
			MAUSL.FadeSound(MAUSoundType.Ambience, "Ambiente_Ventisca", 0, 1);
		}
		
		/// <summary>
		/// Hooks for the outro video's dialog rows; all of them are empty.
		/// </summary>
		public void E07_VE_Outro () {}
			public void E07_VE_Outro_OnOpen () {}
				public void E07_VE_Outro_OnOpen_Enable_2 () {}
				public void E07_VE_Outro_OnOpen_Enable_4 () {}
				public void E07_VE_Outro_OnOpen_Enable_6 () {}
				public void E07_VE_Outro_OnOpen_Enable_8 () {}
				public void E07_VE_Outro_OnOpen_Enable_10 () {}
				public void E07_VE_Outro_OnOpen_Enable_12 () {}
				public void E07_VE_Outro_OnOpen_Enable_14 () {}
				public void E07_VE_Outro_OnOpen_Enable_16 () {}
				public void E07_VE_Outro_OnOpen_Enable_18 () {}
				public void E07_VE_Outro_OnOpen_Enable_20 () {}
				public void E07_VE_Outro_OnOpen_Enable_22 () {}
				public void E07_VE_Outro_OnOpen_Enable_24 () {}
				public void E07_VE_Outro_OnOpen_Enable_26 () {}
				public void E07_VE_Outro_OnOpen_Enable_28 () {}
				public void E07_VE_Outro_OnOpen_Enable_30 () {}
				public void E07_VE_Outro_OnOpen_Enable_32 () {}
				public void E07_VE_Outro_OnOpen_Enable_34 () {}
				public void E07_VE_Outro_OnOpen_Enable_40 () {}
				public void E07_VE_Outro_OnOpen_Enable_42 () {}
				public void E07_VE_Outro_OnOpen_Enable_44 () {}
				public void E07_VE_Outro_OnOpen_Enable_46 () {}
				public void E07_VE_Outro_OnOpen_Enable_48 () {}
				public void E07_VE_Outro_OnOpen_Enable_50 () {}
				public void E07_VE_Outro_OnOpen_Enable_52 () {}
				public void E07_VE_Outro_OnOpen_Enable_54 () {}
				public void E07_VE_Outro_OnOpen_Enable_60 () {}
				public void E07_VE_Outro_OnOpen_Enable_62 () {}
				public void E07_VE_Outro_OnOpen_Enable_64 () {}
				public void E07_VE_Outro_OnOpen_Enable_66 () {}
				public void E07_VE_Outro_OnOpen_Enable_68 () {}
				public void E07_VE_Outro_OnOpen_Enable_70 () {}
				public void E07_VE_Outro_OnOpen_Enable_72 () {}
				public void E07_VE_Outro_OnOpen_Enable_74 () {}
				public void E07_VE_Outro_OnOpen_Enable_76 () {}
				public void E07_VE_Outro_OnOpen_Enable_78 () {}
				public void E07_VE_Outro_OnOpen_Enable_80 () {}
				public void E07_VE_Outro_OnOpen_Enable_82 () {}
				public void E07_VE_Outro_OnOpen_Enable_84 () {}
				public void E07_VE_Outro_OnOpen_Enable_86 () {}
				public void E07_VE_Outro_OnOpen_Enable_88 () {}
				public void E07_VE_Outro_OnOpen_Enable_90 () {}
				public void E07_VE_Outro_OnOpen_Enable_92 () {}
				public void E07_VE_Outro_OnOpen_Enable_94 () {}
				public void E07_VE_Outro_OnOpen_Enable_96 () {}
	#endregion	
}
