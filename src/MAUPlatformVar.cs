/*
 * Base platform variable identified by m_id, with a virtual Type tag that subclasses override. Its
 * Platform property reports PC in every case.
 */
using System;
using UnityEngine;

[Serializable]
public class MAUPlatformVar
{
    /// <summary>
    /// ID of the var
    /// </summary>
    [SerializeField]
    public string m_id = string.Empty;

    public enum VarType
    {
        Basic,
        Enabled
    }

    public MAUPlatformVar()
    {
        
    }

    public MAUPlatform Platform
    {
        get
        {
            return MAUPlatform.PC;
        }
    }

    public virtual MAUPlatformVar.VarType Type()
    {
        return VarType.Basic;
    }
}
