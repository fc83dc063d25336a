/*
 * Asset listing the on/off platform variables. It hands them to the platform manager on load and
 * offers lookup, existence checks and removal.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

[Serializable]
public class MAUPlatformVarsDatabase : ScriptableObject
{
    [SerializeField]
    public List<MAUPlatformVarEnabled> m_platformVarEnabledList = new List<MAUPlatformVarEnabled>();

    /// <summary>
    /// Returns a new list typed as the base class, so callers can change it without altering the
    /// asset's own list; the variable objects themselves are shared.
    /// </summary>
    public List<MAUPlatformVar> GetVarList()
    {
        List<MAUPlatformVar> result = new List<MAUPlatformVar>();

        foreach (MAUPlatformVar pVar in m_platformVarEnabledList)
        {
            result.Add(pVar);
        }

        return result;
    }

    public void Remove(MAUPlatformVar pVar)
    {
        if( pVar is MAUPlatformVarEnabled )
        {
            this.m_platformVarEnabledList.Remove(pVar as MAUPlatformVarEnabled);
        }
    }

    /// <summary>
    /// Requires MAUPlatformManager.Instance to exist. Duplicate ids are rejected there, keeping the
    /// first.
    /// </summary>
    public void LoadPlatformVars()
    {
        List<MAUPlatformVar> platformVars = this.GetVarList();

        foreach (MAUPlatformVar pVar in platformVars)
        {
            MAUPlatformManager.Instance.AddPlatformVar(pVar);
        }
    }

    public MAUPlatformVar GetPlaformVar( string id )
    {
        MAUPlatformVar mpvar = null;

        // Find returns the first match, or null when no id matches.
        mpvar = this.m_platformVarEnabledList.Find(x => x.m_id == id);

        if (mpvar != null)
        {
            return mpvar;
        }

        return mpvar;
    }

    public bool ExistsID(string id)
    {
        List<MAUPlatformVar> platformVars = this.GetVarList();

        foreach (MAUPlatformVar pVar in platformVars)
        {
            if (pVar.m_id == id) return true;
        }

        return false;
    }
}
