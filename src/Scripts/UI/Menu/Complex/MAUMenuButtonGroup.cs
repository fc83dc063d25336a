/*
 * Groups the MAUMenuButton components beneath it, inactive ones included, by lower-cased name, and
 * shows a check icon, instantiated from the UI/Menu/CheckIcon resource, on whichever button is
 * selected. Initialize builds the lookup and the icon once; SetSelected and OnHide use the icon,
 * so Initialize must run first.
 */
using UnityEngine;
using System.Collections.Generic;

public class MAUMenuButtonGroup : MAUMenuElement
{
    public Vector2 offset = Vector2.zero;
    private MAUMenuButton[] childButtons;
    private MAUMenuCheck checkIcon;
    private Dictionary<string, MAUMenuButton> childButtonsDict = new Dictionary<string, MAUMenuButton>();
    
    public override void Initialize()
    {
        if (!Initialized)
        {
            base.Initialize();

            // Names are compared lower-cased, so "Play" and "PLAY" collide; the later duplicate is
            // warned about, left out of the lookup and never given this group.
            this.childButtons = this.gameObject.GetComponentsInChildren<MAUMenuButton>(true);
            for (int i = 0; i < childButtons.Length; i++)
            {
                if(this.childButtonsDict.ContainsKey(childButtons[i].Name.ToLower()))
                {
                    Debug.LogWarning("[MAUMenuButtonGroup] Hay un nombre de boton repetido dentro del grupo: " + childButtons[i].Name.ToLower());
                }
                else
                {
                    this.childButtonsDict.Add(childButtons[i].Name.ToLower(), childButtons[i]);
                    childButtons[i].SetButtonGroup(this);
                }
            }
            GameObject go = (GameObject)Instantiate(Resources.Load<Object>("UI/Menu/CheckIcon"), Vector3.zero, Quaternion.identity);
            go.transform.SetParent(transform);
            checkIcon = go.GetComponent<MAUMenuCheck>();
            checkIcon.Initialize();

            this.initialized = true;
        }
    }

    /// <summary>
    /// The offset field is reapplied on every call; an unknown name detaches the icon from any
    /// button and logs a warning.
    /// </summary>
    public void SetSelected(string buttonName)
    {
        checkIcon.positionOffset = offset;
        if (this.childButtonsDict.ContainsKey(buttonName.ToLower()))
        {
            checkIcon.ChangeParentButton(this.childButtonsDict[buttonName.ToLower()]);
        }
        else
        {
            checkIcon.ChangeParentButton(null);
            Debug.LogWarning("[MAUMenuButtonGroup] El boton " + buttonName.ToLower()+ " no se encuentra en este MAUMenuButtonGroup");
        }
    }

    /// <summary>
    /// Same case-insensitive lookup; returns null without a warning when the name is absent.
    /// </summary>
    public MAUMenuButton GetButton(string buttonName)
    {
        if (this.childButtonsDict.ContainsKey(buttonName.ToLower()))
        {
            return this.childButtonsDict[buttonName.ToLower()];            
        }
        return null;
    }

    public override void OnShowEnds()
    {
        base.OnShowEnds();
        
    }

    /// <summary>
    /// Hides the check icon together with the group.
    /// </summary>
    public override void OnHide()
    {
        base.OnHide();
        checkIcon.Disabled();
    }
}
