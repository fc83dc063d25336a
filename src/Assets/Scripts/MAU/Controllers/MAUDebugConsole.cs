/*
 * Mirrors Unity log messages into a fixed set of on-screen Text lines and shows or hides them
 * through key, touch or gamepad combinations. Initialize clones DebugGui into maxMessages lines
 * spaced lineSpacing apart. HandleLog filters each message by type and tags it with a colour key.
 * Display writes the newest messages into the lines in order. SwitchConsole flips the active state
 * of every child object. It runs on LeftShift+LeftAlt+C on desktop, on three quick multi-finger
 * taps, or, once InputModeChange has attached the gamepad listeners, while LT, RT and Cancel are
 * held together.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class MAUDebugConsole : MonoBehaviour {

	public GameObject DebugGui;
    /// <summary>
    /// Taps of 3 or more fingers counted toward the combo, with elapsedTime measured from the first
    /// tap.
    /// </summary>
    int touchCounter = 0;
	float maxTimeBetweenTouches = 0.75f;
	float elapsedTime;

    public Color normal = Color.white;
	public Color warning = Color.yellow;
	public Color error = Color.red;
    public bool m_printNormal = true;
    public bool m_printWarning = true;
    public bool m_printError = true;
    public int maxMessages = 30;
    public int lineSpacing = 2;
    /// <summary>
    /// messages and colors are parallel lists that grow and get pruned together.
    /// </summary>
    public ArrayList messages = new ArrayList();
	/// <summary>
	/// Text line objects; index 0 is the template itself, followed by its clones.
	/// </summary>
	public ArrayList guis = new ArrayList();
	public ArrayList colors = new ArrayList();
    /// <summary>
    /// Whether 3 or more touches were down on the previous frame, so a tap is counted only on the
    /// frame it starts.
    /// </summary>
    bool fourTouchesPressed = false;

    // Buttons Pressed
    private List<MAUGamePadButton> m_buttonsPressed = new List<MAUGamePadButton>();

    void Awake()
    {
        MAUMessaging.AddListener(GameEvent.InputModeChange, OnInputChange);
    }

	void Start(){	
		Initialize ();
	}

    private bool OnInputChange(GameEvent gameEvent, object[] param)
    {
        // Attaches the gamepad listeners on consoles or when a gamepad is enabled, and detaches
        // them otherwise.
        if (Application.platform == RuntimePlatform.PS4 || Application.platform == RuntimePlatform.XboxOne || MAUGamePad.Instance.GamepadEnabled)
        {
            MAUMessaging.AddListener(GameEvent.GamepadButtonPressed, OnGamepadButton);
            MAUMessaging.AddListener(GameEvent.GamepadButtonReleased, OnGamepadButton);
        }
        else
        {
            MAUMessaging.RemoveListener(GameEvent.GamepadButtonPressed, OnGamepadButton);
            MAUMessaging.RemoveListener(GameEvent.GamepadButtonReleased, OnGamepadButton);
        }

        return false;
    }

    void OnEnable()
	{
		Application.logMessageReceived += HandleLog;
	}
	
	
	void OnDisable()
	{
		// Remove callback when object goes out of scope
		Application.logMessageReceived -= HandleLog;
	}


	void HandleLog(string message, string stackTrace, LogType type)
	{
        // Only Log, Warning and Error have switches; Exception and Assert messages always pass.
        if ((type == LogType.Log && !m_printNormal)
            || (type == LogType.Warning && !m_printWarning)
            || (type == LogType.Error && !m_printError)) return;

        AddMessage(message, LogTypeColor(type));
    }

	/// <summary>
	/// Exception shares the error colour; Assert and any other type fall back to normal.
	/// </summary>
	string LogTypeColor(LogType type)
	{
		string color = "normal";
		
		switch(type)
		{
		case LogType.Exception:
		case LogType.Error:
			color = "error";
			break;
		case LogType.Warning:
			color = "warning"; 
			break;
		}
		
		return color;
	}
	
	public void Initialize()
	{
		Vector3 pos = DebugGui.transform.localPosition;
		DebugGui.SetActive(false);
		guis.Add (DebugGui);

        // maxMessages - 1 clones plus the template make maxMessages lines. With lineSpacing 2,
        // clone i sits at the template y minus 2 * (i + 1): y - 2, y - 4, and so on. Each clone
        // takes x and z from child i.
        for(int i=0; i < maxMessages - 1; i++)
        {
			GameObject messageGUI =  (GameObject)Instantiate (DebugGui, pos, transform.rotation);
			messageGUI.name = DebugGui.name + i;
        	messageGUI.transform.SetParent (transform);
            messageGUI.transform.localScale = Vector3.one;
			messageGUI.transform.localPosition = new Vector3 (transform.GetChild(i).localPosition.x, 
			                                                  pos.y - (lineSpacing * (i+1)), 
			                                                  transform.GetChild(i).localPosition.z);
            messageGUI.SetActive(false);
            guis.Add(messageGUI);
        }
    }

	void Update()
	{
		switch(Application.platform)
		{
		case RuntimePlatform.OSXEditor:
		case RuntimePlatform.OSXPlayer:
		case RuntimePlatform.WindowsPlayer:
		case RuntimePlatform.WindowsEditor:
			if(Input.GetKey (KeyCode.LeftShift) && Input.GetKey (KeyCode.LeftAlt) && Input.GetKeyDown(KeyCode.C))
				SwitchConsole(true);

			// Touches only possible on the editor!
			if(ThereIsTouchCombination())
				SwitchConsole(true);
			break;
		
		case RuntimePlatform.IPhonePlayer:
		case RuntimePlatform.Android:
			if(ThereIsTouchCombination())
				SwitchConsole(true);
			break;
        case RuntimePlatform.PS4:
			break;
        case RuntimePlatform.XboxOne:
            break;
        case RuntimePlatform.PSM:
            break;
        }
    }

	/// <summary>
	/// Three taps must land within maxTimeBetweenTouches of the first. The third returns true and
	/// resets the counter; running out of time also resets the counter, and the next tap then
	/// starts a new count.
	/// </summary>
	bool ThereIsTouchCombination()
	{
		bool match = false;

        bool quadTouch = !fourTouchesPressed && Input.touches.Length >= 3;
		if (touchCounter == 0) 
		{ 
			if (quadTouch)
			{ 
				touchCounter++; 
				elapsedTime = 0;
			} 
		} 
		else 
		{
			elapsedTime += Time.deltaTime; 
			
			if (elapsedTime >= maxTimeBetweenTouches) 
			{ 
				touchCounter = 0;
			} 
			else if (quadTouch) 
			{ 
				touchCounter++; 
				
				// See if it's a 3 touch combo
				if (touchCounter >= 3 && !match) 
				{
					touchCounter = 0;
					match = true;
				}
			} 
		}

        // Updated every frame so the next call can detect a new tap.
        fourTouchesPressed = Input.touches.Length >= 3;

        return match;
	}

	public void AddMessage(string message, string color)
	{
        messages.Add(message);
		colors.Add(color);
		Display ();
	}
    
    public void AddMessage(string message)
    {
        messages.Add(message);
        colors.Add("normal");
        Display();
    }

	public void ClearMessages()
	{
		messages.Clear ();
		colors.Clear ();
		ClearScreen ();
	}

	void ClearScreen()
	{
		if(guis.Count >= maxMessages)
		{
			for(int i = 0; i < guis.Count; i++)
			{
				GameObject g = (GameObject)guis[i];
				g.GetComponent<Text>().text = string.Empty;
			}
		}
	}

	/// <summary>
	/// Keeps only the newest maxMessages entries; with 31 messages and a limit of 30, the oldest
	/// one is removed.
	/// </summary>
	void Prune()
	{
		if(messages.Count > maxMessages)
		{
			int startIndex;
			if (messages.Count <= 0)
				startIndex = 0;
			else
				startIndex = messages.Count - maxMessages;

			messages.RemoveRange(0,startIndex);
			colors.RemoveRange(0,startIndex);
		}
	}


	void Display()
	{
		if(messages.Count > maxMessages)
			Prune ();

		// Lines are written only after Initialize has built all of them; messages logged earlier
		// are kept and drawn on the next call.
		if(guis.Count >= maxMessages)
		{
			for(int i = 0; i < messages.Count; i++)
			{
				GameObject g = (GameObject)guis[i];
				string color = (string)colors[i];
				
				switch(color)
				{
				case "error":
					g.GetComponent<Text>().color = error;
					break;
				case "warning":
					g.GetComponent<Text>().color = warning;
					break;
				case "normal":
					g.GetComponent<Text>().color = normal;
					break;
				}
				
                g.GetComponent<Text>().text = (string)messages[i];
            }
		}
	}

    private bool OnGamepadButton(GameEvent gameEvent, object[] param)
    {
        if (param.Length != 1)
            return false;

        MAUGamePadButton gpButton = (MAUGamePadButton)param[0];

        // Tracks held buttons whose names lack "Pad", which leaves out the D-pad directions; a
        // press adds a button once and a release removes it.
        if (gpButton != MAUGamePadButton.None && !gpButton.ToString().Contains("Pad"))
        {
            if (gameEvent == GameEvent.GamepadButtonPressed && !m_buttonsPressed.Contains(gpButton))
            {
                m_buttonsPressed.Add(gpButton);
            }
            else if (gameEvent == GameEvent.GamepadButtonReleased && m_buttonsPressed.Contains(gpButton))
            {
                m_buttonsPressed.Remove(gpButton);
            }
        }
        
        switch (gpButton)
        {
            case MAUGamePadButton.None:
                break;
            case MAUGamePadButton.Accept:
                break;
            case MAUGamePadButton.Cancel:
                break;
            case MAUGamePadButton.ViewCharacter:
                break;
            case MAUGamePadButton.ChangeCharacter:
                break;
            case MAUGamePadButton.DPadUp:
                break;
            case MAUGamePadButton.DPadRight:
                break;
            case MAUGamePadButton.DPadDown:
                break;
            case MAUGamePadButton.DPadLeft:
                break;
            case MAUGamePadButton.LT:
                break;
            case MAUGamePadButton.RT:
                break;
            case MAUGamePadButton.Start:
                break;
                
        }

        SwitchConsole();

        return false;
    }

    /// <summary>
    /// Toggles when LT, RT and Cancel are all held, or when forced. Because a release removes its
    /// button before this check, releasing one of them does not toggle again.
    /// </summary>
    void SwitchConsole(bool force = false)
    {
        if(m_buttonsPressed.Contains(MAUGamePadButton.RT) && m_buttonsPressed.Contains(MAUGamePadButton.LT) && m_buttonsPressed.Contains(MAUGamePadButton.Cancel) || force)
        {
            for (int i = 0; i < transform.childCount; i++ )
            {
                GameObject g = transform.GetChild(i).gameObject;
                g.SetActive(!g.activeSelf);
            }
        }
    }
}
