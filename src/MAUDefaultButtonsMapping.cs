/*
 * Returns the Unity input-manager names used for each logical control, picking among Xbox,
 * PS4-console, DualShock-on-PC and, for some axes, Mac names. Each property is recomputed on every
 * read from MAUGamePad.Instance.GamepadEnabled, MAUGamePad.currentGamepadType and
 * Application.platform, so nothing is cached and a controller change applies on the next poll. The
 * Xbox name is the default and is also what comes back while the gamepad is disabled.
 * MAUButtonsMapping passes these strings straight to Input.GetButtonDown, GetButtonUp and GetAxis,
 * so each one has to exist as an axis in the project's Input Manager. The properties are virtual,
 * so a subclass can replace single entries.
 */
using UnityEngine;

public class MAUDefaultButtonsMapping
{

	public virtual string ButtonAccept
	{
		get{
			string button = "XBox_Button_A";
			// Both conditions are needed for a PS4 name; on the PS4 platform with the gamepad
			// disabled the Xbox name is still returned. Any platform other than PS4, including
			// Mac, gets the DS4_PC name for this button.
			if(MAUGamePad.Instance.GamepadEnabled && MAUGamePad.currentGamepadType == MAUGamePad.MAUGamePadType.PS4)
			{
				if(Application.platform == RuntimePlatform.PS4)
				{
					button = "PS4_Button_X";
				}
				else
				{
					button = "DS4_PC_Button_X";
				}
			}
			return button;
		}
	}
	
	public virtual string ButtonCancel
	{
		get{
			string button = "XBox_Button_B";
			if(MAUGamePad.Instance.GamepadEnabled && MAUGamePad.currentGamepadType == MAUGamePad.MAUGamePadType.PS4)
			{
				if(Application.platform == RuntimePlatform.PS4)
				{
					button = "PS4_Button_O";
				}
				else
				{
					button = "DS4_PC_Button_O";
				}
			}
			return button;
		}
	}
	
	public virtual string ButtonViewCharacter
	{
		get{
			string button = "XBox_Button_Y";
			if(MAUGamePad.Instance.GamepadEnabled && MAUGamePad.currentGamepadType == MAUGamePad.MAUGamePadType.PS4)
			{
				if(Application.platform == RuntimePlatform.PS4)
				{
					button = "PS4_Button_Triangle";
				}
				else
				{
					button = "DS4_PC_Button_Triangle";
				}
			}
			return button;
		}
	}
	
	public virtual string ButtonChangeCharacter
	{
		get{
			string button = "XBox_Button_X";
			if(MAUGamePad.Instance.GamepadEnabled && MAUGamePad.currentGamepadType == MAUGamePad.MAUGamePadType.PS4)
			{
				if(Application.platform == RuntimePlatform.PS4)
				{
					button = "PS4_Button_Square";
				}
				else
				{
					button = "DS4_PC_Button_Square";
				}
			}
			return button;
		}
	}
	
	public virtual string ButtonDpadUpDown
	{
		get{
			string button = "XBox_DPadUpDown";
			// Unlike the button properties, this also checks for the Xbox type so that it can swap
			// in a separate Windows 10 axis.
			if(MAUGamePad.Instance.GamepadEnabled)
			{
				if(MAUGamePad.currentGamepadType == MAUGamePad.MAUGamePadType.PS4)
				{
					if(Application.platform == RuntimePlatform.PS4)
					{
						button = "PS4_DPadVertical";
					}
					else if(Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor) // Mac
					{
						button = "DS4_MAC_DPadVertical";
					}
					else
					{
						button = "DS4_PC_DPadVertical";
					}
				}
				else if(MAUGamePad.currentGamepadType == MAUGamePad.MAUGamePadType.Xbox)
				{
					// On Windows 10, it is necessary to use another button mapping
					if(SystemInfo.operatingSystem.Contains("Windows 10")) // Windows 10
					{
						button = "XBox_DPadUpDown_W10";
					}
				}
			}
			return button;
		}
	}
	
	public virtual string ButtonDpadLeftRight
	{
		get{
			
			string button = "XBox_DPadLeftRight";
			if(MAUGamePad.Instance.GamepadEnabled)
			{
				if(MAUGamePad.currentGamepadType == MAUGamePad.MAUGamePadType.PS4)
				{
					if(Application.platform == RuntimePlatform.PS4)
					{
						button = "PS4_DPadHorizontal";
					}
					else
					{
						button = "DS4_PC_DPadHorizontal";
					}
				}
				else if(MAUGamePad.currentGamepadType == MAUGamePad.MAUGamePadType.Xbox)
				{
					// On Windows 10, it is necessary to use another button mapping
					if(SystemInfo.operatingSystem.Contains("Windows 10")) // Windows 10
					{
						button = "XBox_DPadLeftRight_W10";
					}
				}
			}
			return button;
		}
	}

	public virtual string ButtonTriggerLeft
	{
		get{
			string button = "XBox_Button_Trigger_Left";
			// Both triggers add a Mac name between the PS4 and PC cases; MAUButtonsMapping reads
			// them with GetAxis and counts a value above 0 as held.
			if(MAUGamePad.Instance.GamepadEnabled && MAUGamePad.currentGamepadType == MAUGamePad.MAUGamePadType.PS4)
			{
				if(Application.platform == RuntimePlatform.PS4)
				{
					button = "PS4_Button_L2";
				}
				else if(Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor)
				{
					button = "DS4_MAC_Button_L2";
				}
				else
				{
					button = "DS4_PC_Button_L2";
				}
			}
			return button;
		}
	}
	
	public virtual string ButtonTriggerRight
	{
		get{
			string button = "XBox_Button_Trigger_Right";
			// Only the platform, not this name, decides the sign flip that MAUButtonsMapping
			// applies to the right trigger on PS4.
			if(MAUGamePad.Instance.GamepadEnabled && MAUGamePad.currentGamepadType == MAUGamePad.MAUGamePadType.PS4)
			{
				if(Application.platform == RuntimePlatform.PS4)
				{
					button = "PS4_Button_R2";
				}
				else if(Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor)
				{
					button = "DS4_MAC_Button_R2";
				}
				else
				{
					button = "DS4_PC_Button_R2";
				}
			}
			return button;
		}
	}
	
	public virtual string ButtonLeft
	{
		get{
			string button = "XBox_Button_Left";
			if(MAUGamePad.Instance.GamepadEnabled && MAUGamePad.currentGamepadType == MAUGamePad.MAUGamePadType.PS4)
			{
				if(Application.platform == RuntimePlatform.PS4)
				{
					button = "PS4_Button_L1";
				}
				else
				{
					button = "DS4_PC_Button_L1";
				}
			}
			return button;
		}
	}
	
	
	public virtual string ButtonRight
	{
		get{
			string button = "XBox_Button_Right";
			if(MAUGamePad.Instance.GamepadEnabled && MAUGamePad.currentGamepadType == MAUGamePad.MAUGamePadType.PS4)
			{
				if(Application.platform == RuntimePlatform.PS4)
				{
					button = "PS4_Button_R1";
				}
				else
				{
					button = "DS4_PC_Button_R1";
				}
			}
			return button;
		}
	}
	
	
	
	public virtual string ButtonLeftJoystick
	{
		get{
			string button = "XBox_Button_Left_Joystick";
			if(MAUGamePad.Instance.GamepadEnabled && MAUGamePad.currentGamepadType == MAUGamePad.MAUGamePadType.PS4)
			{
				if(Application.platform == RuntimePlatform.PS4)
				{
					button = "PS4_Button_L3";
				}
				else
				{
					button = "DS4_PC_Button_L3";
				}
			}
			return button;
		}
	}
	
	public virtual string ButtonRightJoystick
	{
		get{
			string button = "XBox_Button_Right_Joystick";
			if(MAUGamePad.Instance.GamepadEnabled && MAUGamePad.currentGamepadType == MAUGamePad.MAUGamePadType.PS4)
			{
				if(Application.platform == RuntimePlatform.PS4)
				{
					button = "PS4_Button_R3";
				}
				else
				{
					button = "DS4_PC_Button_R3";
				}
			}
			return button;
		}
	}
	
	public virtual string ButtonStart
	{
		get{
			string button = "XBox_Start";
			if(MAUGamePad.Instance.GamepadEnabled && MAUGamePad.currentGamepadType == MAUGamePad.MAUGamePadType.PS4)
			{
				if(Application.platform == RuntimePlatform.PS4)
				{
					button = "PS4_Button_Options";
				}
				else
				{
					button = "DS4_PC_Button_Options";
				}
			}
			return button;
		}
	}

	public virtual string ButtonStoryBoard
	{
		get{
			// The Xbox default is the Back button; on PS4-type pads the touch pad button takes its
			// place.
			string button = "XBox_Back";
			if(MAUGamePad.Instance.GamepadEnabled && MAUGamePad.currentGamepadType == MAUGamePad.MAUGamePadType.PS4)
			{
				if(Application.platform == RuntimePlatform.PS4)
				{
					button = "PS4_Button_TouchPad";
				}
				else
				{
					button = "DS4_PC_Button_TouchPad";
				}
			}
			return button;
		}
	}
	
	public virtual string AxisRightHorizontal
	{
		get{
			string button = "XBox_RightHorizontal";
			if(MAUGamePad.Instance.GamepadEnabled && MAUGamePad.currentGamepadType == MAUGamePad.MAUGamePadType.PS4)
			{
				if(Application.platform == RuntimePlatform.PS4)
				{
					button = "PS4_RightJoystickHorizontal";
				}
				else
				{
					button = "DS4_PC_RightJoystickHorizontal";
				}
			}
			return button;
		}
	}
	
	public virtual string AxisRightVertical
	{
		get{
			string button = "XBox_RightVertical";
			if(MAUGamePad.Instance.GamepadEnabled && MAUGamePad.currentGamepadType == MAUGamePad.MAUGamePadType.PS4)
			{
				if(Application.platform == RuntimePlatform.PS4)
				{
					button = "PS4_RightJoystickVertical";
				}
				else if(Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor)
				{
					button = "DS4_MAC_RightJoystickVertical";
				}
				else
				{
					button = "DS4_PC_RightJoystickVertical";
				}
			}
			return button;
		}
	}
	
	public virtual string AxisLeftHorizontal
	{
		get{
			// Left-stick axes are the same for every controller and platform and ignore the
			// gamepad settings.
			return "LeftJoystickX";
		}
	}
	
	public virtual string AxisLeftVertical
	{
		get{
			return "LeftJoystickY";
		}
	}
}
