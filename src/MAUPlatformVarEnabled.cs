/*
 * A platform variable holding one on/off flag per platform, all true by default. IsEnabled returns
 * the flag for whatever platform the Platform property reports.
 */
using System;
using UnityEngine;

[Serializable]
public class MAUPlatformVarEnabled : MAUPlatformVar
{
    [SerializeField]
    public bool editor = true;
    [SerializeField]
    public bool pc = true;
    [SerializeField]
    public bool osx = true;
    [SerializeField]
    public bool ps4 = true;
    [SerializeField]
    public bool xboxone = true;
    [SerializeField]
    public bool ios = true;
    [SerializeField]
    public bool android = true;

    public MAUPlatformVarEnabled()
    {
        
    }

    public bool IsEnabled
    {
        get
        {
            // Platform comes from the base class, which always gives PC, so the pc flag alone
            // decides. For example, setting pc false makes IsEnabled false even in the editor.
            switch( Platform )
            {
                case MAUPlatform.EDITOR: return this.editor;
                case MAUPlatform.PC: return this.pc;
                case MAUPlatform.OSX: return this.osx;
                case MAUPlatform.PS4: return this.ps4;
                case MAUPlatform.XBOXONE: return this.xboxone;
                case MAUPlatform.IOS: return this.ios;
                case MAUPlatform.ANDROID: return this.android;
                default: return false;
            }
        }
    }

    public override MAUPlatformVar.VarType Type()
    {
        return VarType.Enabled;
    }

}
