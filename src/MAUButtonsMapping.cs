/*
 * Turns Unity input-manager buttons and axes into single press and release messages sent through
 * MAUMessaging, polled through CheckGamepadButtons. Input names come from the shared
 * MAUDefaultButtonsMapping instance, and most public handlers choose a Common or an XboxOne path
 * by Application.platform. The d-pad, the two sticks and the triggers become single events through
 * static latch flags that keep their state between calls. GetButtonDown and GetButtonUp only
 * report the frame a change happens, so a frame without a poll loses that edge. gamePadDirPressed
 * is shared by all three directional sources and holds whichever one fired last.
 */
using UnityEngine;

public static class MAUButtonsMapping
{
	/// <summary>
	/// Direction from the last d-pad press, reused for the release message because the near-zero
	/// release vector no longer has a direction.
	/// </summary>
	private static MAUGamePadButton lastDpadButtonPressed;
	private static MAUGamePadButton lastRightAxisDpadButtonPressed;
	private static MAUGamePadButton lastLeftAxisDpadButtonPressed;
	/// <summary>
	/// One mapping instance whose properties are recomputed on every read, so a controller type
	/// change applies without recreating it.
	/// </summary>
	private static MAUDefaultButtonsMapping m_ButtonsMapping = new MAUDefaultButtonsMapping();
	/// <summary>
	/// Written by the d-pad, the right stick and the left stick; a release on any one of them
	/// resets it to None even while another is still held.
	/// </summary>
	private static MAUGamePadButton gamePadDirPressed = MAUGamePadButton.None;
	/// <summary>
	/// Latches set on a press and cleared only when the vector drops below 0.2, so a held direction
	/// sends one press rather than one per frame.
	/// </summary>
	private static bool dpadButtonPressed = false;
	private static bool rightAxisPressed = false;
	private static bool leftAxisPressed = false;
	/// <summary>
	/// Public trigger state; None means neither trigger is reported as held.
	/// </summary>
	public static MAUGamePadButton triggerButtonPressed = MAUGamePadButton.None;

	public static MAUDefaultButtonsMapping Mapping
	{
		get{ return m_ButtonsMapping; }
	}

	public static MAUGamePadButton GamePadDirPressed
	{
		get{ return gamePadDirPressed; }
	}

	public static void CheckGamepadButtons()
	{
		// With a full-screen viewport only Accept and Cancel are polled, and LockInput and the
		// semaphore are not checked.
		if(MAUViewportManager.Instance.CurrentViewport != null && MAUViewportManager.Instance.CurrentViewport.IsFullScreen)
		{
			Button_Accept();
			Button_Cancel();
		}
		else
		{
			if(MAUWorld.Instance.LockInput || !MAUWorld.Instance.InputSemaphoreIsGreen)
			{
				return;
			}
			// Each of these four returns true on its down frame and on its up frame, so the first
			// that fires ends this poll; the d-pad, stick and trigger checks below wait for the
			// next call, and their latches keep state until then.
			if(Button_Character()) return;
			if(Button_Inventory()) return;
			if(Button_Cancel()) return;
			if(Button_Accept()) return;
			Button_Start();
			Button_StoryBoard();
			Button_LB();
			Button_RB();
			LeftJoystick();
			RightJoystick();
			DpadButton();
			DpadButtonRightJoystick();
			DpadButtonLeftJoystick();
			Triggers();
		}
	}

	public static bool Button_Accept()
	{
		// The XboxOne variants of the four bool handlers always return false.
		if(Application.platform != RuntimePlatform.XboxOne) return Button_Accept_Common();
		else return Button_Accept_XboxOne();
	}

	public static bool Button_Cancel()
	{
		if(Application.platform != RuntimePlatform.XboxOne) return Button_Cancel_Common();
		else return Button_Cancel_XboxOne();
	}

	public static bool Button_Inventory()
	{
		if(Application.platform != RuntimePlatform.XboxOne) return Button_Inventory_Common();
		else return Button_Inventory_XboxOne();
	}

	public static bool Button_Character()
	{
		if(Application.platform != RuntimePlatform.XboxOne) return Button_Character_Common();
		else return Button_Character_XboxOne();
	}

	public static void Button_Start()
	{
		if(Application.platform != RuntimePlatform.XboxOne) Button_Start_Common();
		else Button_Start_XboxOne();
	}

	public static void Button_StoryBoard()
	{
		if(Application.platform != RuntimePlatform.XboxOne) Button_StoryBoard_Common();
		else Button_StoryBoard_XboxOne();
	}

	public static void Button_LB()
	{
		if(Application.platform != RuntimePlatform.XboxOne) Button_LB_Common();
		else Button_LB_XboxOne();
	}
	
	public static void Button_RB()
	{
		if(Application.platform != RuntimePlatform.XboxOne) Button_RB_Common();
		else Button_RB_XboxOne();
	}
	
	public static void LeftJoystick()
	{
		LeftJoystick_Common();
	}
	
	public static void RightJoystick()
	{
		RightJoystick_Common();
	}

	public static void DpadButton()
	{
		//Dpad buttons pressed
		Vector2 dpadButtons = Vector2.zero;
		if(Application.platform != RuntimePlatform.XboxOne) dpadButtons = DpadButton_Common();
		else dpadButtons = DpadButton_XboxOne();

		// Hysteresis: a press needs magnitude above 0.5 and a release needs it below 0.2, and
		// values in between change nothing. Example: (0.3, 0.6) has magnitude about 0.67, and
		// because |0.3| < |0.6| the vertical branch sends DpadUp.
		if(dpadButtons.magnitude > 0.5F && !dpadButtonPressed)
		{
			dpadButtonPressed = true;
			// The larger component decides; a tie such as (0.5, 0.5) takes the vertical branch.
			if(Mathf.Abs(dpadButtons.x) > Mathf.Abs(dpadButtons.y))
			{
				lastDpadButtonPressed = (dpadButtons.x < 0)? MAUGamePadButton.DpadLeft : MAUGamePadButton.DpadRight;
				MAUMessaging.Send(GameEvent.GamepadButtonPressed, lastDpadButtonPressed);
			}
			else
			{
				lastDpadButtonPressed = (dpadButtons.y < 0)? MAUGamePadButton.DpadDown : MAUGamePadButton.DpadUp;
				MAUMessaging.Send(GameEvent.GamepadButtonPressed, lastDpadButtonPressed);
			}
			gamePadDirPressed = lastDpadButtonPressed;
		}
		else if(dpadButtons.magnitude < 0.2F && dpadButtonPressed)
		{
			dpadButtonPressed = false;
			gamePadDirPressed = MAUGamePadButton.None;
			// The release carries the direction recorded at the press.
			MAUMessaging.Send(GameEvent.GamepadButtonReleased, lastDpadButtonPressed);
		}
	}
	
	public static void DpadButtonRightJoystick()
	{
		DpadButtonRightJoystick_Common();
	}
	
	public static void DpadButtonLeftJoystick()
	{
		DpadButtonLeftJoystick_Common();
	}
	
	public static void Triggers()
	{
		Triggers_Common();
	}
	
	private static bool Button_Accept_Common()
	{
		// Returning true on either edge is what lets CheckGamepadButtons stop after this button.
		if(Input.GetButtonDown(m_ButtonsMapping.ButtonAccept))
		{
			MAUMessaging.Send(GameEvent.GamepadButtonPressed, MAUGamePadButton.Accept);
			return true;
		}
		else if(Input.GetButtonUp(m_ButtonsMapping.ButtonAccept))
		{
			MAUMessaging.Send(GameEvent.GamepadButtonReleased, MAUGamePadButton.Accept);
			return true;
		}
		return false;
	}
	
	private static bool Button_Cancel_Common()
	{
		if(Input.GetButtonDown(m_ButtonsMapping.ButtonCancel))
		{
			MAUMessaging.Send(GameEvent.GamepadButtonPressed, MAUGamePadButton.Cancel);
			return true;
		}
		else if(Input.GetButtonUp(m_ButtonsMapping.ButtonCancel))
		{
			MAUMessaging.Send(GameEvent.GamepadButtonReleased, MAUGamePadButton.Cancel);
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Reads ButtonViewCharacter and sends ViewCharacter.
	/// </summary>
	private static bool Button_Inventory_Common()
	{
		if(Input.GetButtonDown(m_ButtonsMapping.ButtonViewCharacter))
		{
			MAUMessaging.Send(GameEvent.GamepadButtonPressed, MAUGamePadButton.ViewCharacter);
			return true;
		}
		else if(Input.GetButtonUp(m_ButtonsMapping.ButtonViewCharacter))
		{
			MAUMessaging.Send(GameEvent.GamepadButtonReleased, MAUGamePadButton.ViewCharacter);
			return true;
		}
		return false;
	}
	
	private static bool Button_Character_Common()
	{
		if(Input.GetButtonDown(m_ButtonsMapping.ButtonChangeCharacter))
		{
			MAUMessaging.Send(GameEvent.GamepadButtonPressed, MAUGamePadButton.ChangeCharacter);
			return true;
		}
		else if(Input.GetButtonUp(m_ButtonsMapping.ButtonChangeCharacter))
		{
			MAUMessaging.Send(GameEvent.GamepadButtonReleased, MAUGamePadButton.ChangeCharacter);
			return true;
		}
		return false;
	}
	
	private static void Button_Start_Common()
	{
		// Two separate ifs, so if down and up fall in the same frame both messages go out, press
		// first.
		if(Input.GetButtonDown(m_ButtonsMapping.ButtonStart))
		{
			MAUMessaging.Send(GameEvent.GamepadButtonPressed, MAUGamePadButton.Start);
		}
		if(Input.GetButtonUp(m_ButtonsMapping.ButtonStart))
		{
			MAUMessaging.Send(GameEvent.GamepadButtonReleased, MAUGamePadButton.Start);
		}
	}
	
	private static void Button_StoryBoard_Common()
	{
		if(Input.GetButtonDown(m_ButtonsMapping.ButtonStoryBoard))
		{
			MAUMessaging.Send(GameEvent.GamepadButtonPressed, MAUGamePadButton.StoryBoard);
		}
		if(Input.GetButtonUp(m_ButtonsMapping.ButtonStoryBoard))
		{
			MAUMessaging.Send(GameEvent.GamepadButtonReleased, MAUGamePadButton.StoryBoard);
		}
	}
	
	private static void Button_LB_Common()
	{
		if(Input.GetButtonDown(m_ButtonsMapping.ButtonLeft))
		{
			MAUMessaging.Send(GameEvent.GamepadButtonPressed, MAUGamePadButton.LB);
		}
		if(Input.GetButtonUp(m_ButtonsMapping.ButtonLeft))
		{
			MAUMessaging.Send(GameEvent.GamepadButtonReleased, MAUGamePadButton.LB);
		}
	}
	
	private static void Button_RB_Common()
	{
		if(Input.GetButtonDown(m_ButtonsMapping.ButtonRight))
		{
			MAUMessaging.Send(GameEvent.GamepadButtonPressed, MAUGamePadButton.RB);
		}
		if(Input.GetButtonUp(m_ButtonsMapping.ButtonRight))
		{
			MAUMessaging.Send(GameEvent.GamepadButtonReleased, MAUGamePadButton.RB);
		}
	}

	private static void LeftJoystick_Common()
	{
		if(Input.GetButtonDown(m_ButtonsMapping.ButtonLeftJoystick))
		{
			MAUMessaging.Send(GameEvent.GamepadButtonPressed, MAUGamePadButton.LeftJoystick);
		}
		if(Input.GetButtonUp(m_ButtonsMapping.ButtonLeftJoystick))
		{
			MAUMessaging.Send(GameEvent.GamepadButtonReleased, MAUGamePadButton.LeftJoystick);
		}
	}
	
	private static void RightJoystick_Common()
	{
		if(Input.GetButtonDown(m_ButtonsMapping.ButtonRightJoystick))
		{
			MAUMessaging.Send(GameEvent.GamepadButtonPressed, MAUGamePadButton.RightJoystick);
		}
		if(Input.GetButtonUp(m_ButtonsMapping.ButtonRightJoystick))
		{
			MAUMessaging.Send(GameEvent.GamepadButtonReleased, MAUGamePadButton.RightJoystick);
		}
	}
	
	private static Vector2 DpadButton_Common()
	{
		// Raw axis values; DpadButton maps negative x to DpadLeft and negative y to DpadDown.
		return new Vector2(Input.GetAxis(m_ButtonsMapping.ButtonDpadLeftRight), Input.GetAxis(m_ButtonsMapping.ButtonDpadUpDown));
	}
								   
	private static void DpadButtonRightJoystick_Common()
	{
		// The same 0.5/0.2 latch as DpadButton, with its own flag and last direction, so this
		// stick and the d-pad latch separately.
		Vector2 dpadButtons = new Vector2(Input.GetAxis(m_ButtonsMapping.AxisRightHorizontal), Input.GetAxis(m_ButtonsMapping.AxisRightVertical));
		if(dpadButtons.magnitude > 0.5F && !rightAxisPressed)
		{
			rightAxisPressed = true;
			if(Mathf.Abs(dpadButtons.x) > Mathf.Abs(dpadButtons.y))
			{
				// Signs are mirrored here compared with the d-pad: positive x gives DpadLeft and
				// positive y gives DpadDown. Example: (0.8, 0.1) sends DpadLeft.
				lastRightAxisDpadButtonPressed = (dpadButtons.x > 0)? MAUGamePadButton.DpadLeft : MAUGamePadButton.DpadRight;
				MAUMessaging.Send(GameEvent.GamepadButtonPressed, lastRightAxisDpadButtonPressed);
			}
			else
			{
				lastRightAxisDpadButtonPressed = (dpadButtons.y > 0)? MAUGamePadButton.DpadDown : MAUGamePadButton.DpadUp;
				MAUMessaging.Send(GameEvent.GamepadButtonPressed, lastRightAxisDpadButtonPressed);
			}
			gamePadDirPressed = lastRightAxisDpadButtonPressed;
		}
		else if(dpadButtons.magnitude < 0.2F && rightAxisPressed)
		{
			rightAxisPressed = false;
			gamePadDirPressed = MAUGamePadButton.None;
			MAUMessaging.Send(GameEvent.GamepadButtonReleased, lastRightAxisDpadButtonPressed);
		}
	}
	
	private static void DpadButtonLeftJoystick_Common()
	{
		// Left-stick directions are only translated while one of these UIs is showing. Otherwise
		// leftAxisPressed is left as it was, so a stick held as the UI closes stays latched until
		// a later open sees it fall below 0.2.
		if(MAUInventoryManager.Instance.IsShowing || MAUDialogManager.Instance.IsShowingConversation || MAUWorld.Instance.UIController.IsStoryBoardOpened ||
		   MAUMain.isShowing || MAUWorld.Instance.UIController.MenuWindowManager.IsShowing)
		{
			Vector2 dpadButtons = new Vector2(Input.GetAxis(Mapping.AxisLeftHorizontal), Input.GetAxis(Mapping.AxisLeftVertical));
			if(dpadButtons.magnitude > 0.5F && !leftAxisPressed)
			{
				leftAxisPressed = true;
				if(Mathf.Abs(dpadButtons.x) > Mathf.Abs(dpadButtons.y))
				{
					lastLeftAxisDpadButtonPressed = (dpadButtons.x < 0)? MAUGamePadButton.DpadLeft : MAUGamePadButton.DpadRight;
					MAUMessaging.Send(GameEvent.GamepadButtonPressed, lastLeftAxisDpadButtonPressed);
				}
				else
				{
					lastLeftAxisDpadButtonPressed = (dpadButtons.y < 0)? MAUGamePadButton.DpadDown : MAUGamePadButton.DpadUp;
					MAUMessaging.Send(GameEvent.GamepadButtonPressed, lastLeftAxisDpadButtonPressed);
				}
				gamePadDirPressed = lastLeftAxisDpadButtonPressed;
			}
			else if(dpadButtons.magnitude < 0.2F && leftAxisPressed)
			{
				leftAxisPressed = false;
				gamePadDirPressed = MAUGamePadButton.None;
				MAUMessaging.Send(GameEvent.GamepadButtonReleased, lastLeftAxisDpadButtonPressed);
			}
		}
	}
	
	private static void Triggers_Common()
	{
		float lt = Input.GetAxis(m_ButtonsMapping.ButtonTriggerLeft);
		// On the PS4 platform the right trigger reading is negated before the > 0 test. Example:
		// -0.7 becomes 0.7 and counts as pressed.
		float rt = ((Application.platform != RuntimePlatform.PS4)? 1F : -1F)*Input.GetAxis(m_ButtonsMapping.ButtonTriggerRight);
		// Left is tested first, so with both triggers held LT is reported.
		if(lt > 0)
		{
			// Going straight from RT to LT sends an LT press with no RT release between them;
			// keeping the same trigger held sends nothing more.
			if(triggerButtonPressed == MAUGamePadButton.None || triggerButtonPressed == MAUGamePadButton.RT)
			{
				triggerButtonPressed = MAUGamePadButton.LT;
				MAUMessaging.Send(GameEvent.GamepadButtonPressed, MAUGamePadButton.LT);
			}
		}
		else if(rt > 0)
		{
			if(triggerButtonPressed == MAUGamePadButton.None || triggerButtonPressed == MAUGamePadButton.LT)
			{
				triggerButtonPressed = MAUGamePadButton.RT;
				MAUMessaging.Send(GameEvent.GamepadButtonPressed, MAUGamePadButton.RT);
			}
		}
		else
		{
			// One release message goes out for the trigger that was held, then the state is
			// cleared; a reading of exactly 0 counts as released.
			if(lt <= 0F && rt <= 0F && triggerButtonPressed != MAUGamePadButton.None)
			{
				MAUMessaging.Send(GameEvent.GamepadButtonReleased, triggerButtonPressed);
				triggerButtonPressed = MAUGamePadButton.None;
			}
		}
	}
	
	private static bool Button_Accept_XboxOne()
	{
		bool buttonA = false;
		return buttonA;
	}
	
	private static bool Button_Cancel_XboxOne()
	{
		bool buttonB = false;
		return buttonB;
	}
	
	private static bool Button_Inventory_XboxOne()
	{
		bool buttonY = false;
		return buttonY;
	}
	
	private static bool Button_Character_XboxOne()
	{
		bool buttonX = false;
		return buttonX;
	}
	
	private static void Button_Start_XboxOne()
	{
	}

	private static void Button_StoryBoard_XboxOne()
	{
	}
	
	private static void Button_LB_XboxOne()
	{
	}
	
	private static void Button_RB_XboxOne()
	{
	}
	
	private static void LeftJoystick_XboxOne()
	{
	}
	
	private static void RightJoystick_XboxOne()
	{
	}
	
	/// <summary>
	/// A zero vector never passes the 0.5 threshold, so DpadButton sends no d-pad event on this
	/// path.
	/// </summary>
	private static Vector2 DpadButton_XboxOne()
	{
		float dpadH = 0F;
		float dpadV = 0F;
		return new Vector2(dpadH, dpadV);
	}

	private static void Triggers_XboxOne()
	{
	}
}
