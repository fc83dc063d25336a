/*
 * Holds the game's platform variables in a string-keyed dictionary, filled once at Start from a
 * database asset in Resources, and answers whether a named variable is enabled. The first instance
 * becomes the static Instance and survives scene loads. Initialized turns true once loading has
 * been attempted, whether or not the asset was found.
 */
using UnityEngine;
using System.Collections.Generic;

public class MAUPlatformManager : MonoBehaviour
{
    private static MAUPlatformManager instance;
    private bool initialized = false;

    //PlatformVar lists
    public Dictionary<string, MAUPlatformVar> platformVars = new Dictionary<string, MAUPlatformVar>();


    public static MAUPlatformManager Instance
    {
        get
        {
            return MAUPlatformManager.instance;
        }
    }

    public bool Initialized
    {
        get
        {
            return this.initialized;
        }
    }

	void Awake ()
	{
        // A later instance leaves Instance pointing at the first one.
        if (instance == null)
        {
            instance = this;

            DontDestroyOnLoad(gameObject);
        }
	}

    // Use this for initialization
    void Start () {
        LoadPlatformVarsFromDisk();
    }

    // Load platform var from PlatformVarsDatabase
    void LoadPlatformVarsFromDisk()
    {
        if (!this.initialized)
        {
            platformVars = new Dictionary<string, MAUPlatformVar>();

            //Loading from Resources/Platform/PlatformVarsDatabase
            MAUPlatformVarsDatabase db = Resources.Load("Platform/PlatformVarsDatabase", typeof(MAUPlatformVarsDatabase)) as MAUPlatformVarsDatabase;

            if (db != null)
            {
                // The database adds each variable through Instance.AddPlatformVar, so this depends
                // on Awake having set Instance.
                db.LoadPlatformVars();
            }
            else
            {
                Debug.LogError("[MUAPlatformManager] No se han podido encontrar las variables de plataforma en Resources/Platform/PlatformVarsDatabase");
            }

            // Set even when the asset is missing; lookups then run against an empty table.
            this.initialized = true;
        }
    }

    public void AddPlatformVar (MAUPlatformVar pVar)
    {
        // With a duplicate id, the first variable is kept and an error is logged.
        if (this.platformVars.ContainsKey(pVar.m_id))
        {
            Debug.LogError("[MUAPlatformManager][AddPlatformVar] La variable de plataforma " + pVar.m_id + " esta repetida");
            return;
        }

        this.platformVars.Add(pVar.m_id, pVar);
    }

    /// <summary>
    /// Missing ids and variables of another type both count as enabled, so
    /// MAUEnableDisableByPlatform then keeps its object.
    /// </summary>
    public bool CheckIsEnabled(string platformVarID)
    {
        if (!this.platformVars.ContainsKey(platformVarID))
        {
            Debug.LogError("[MUAPlatformManager][CheckIsEnabled] La variable " + platformVarID + " no existe");
            return true;
        }

        if(this.platformVars[platformVarID] is MAUPlatformVarEnabled)
        {
            return ((MAUPlatformVarEnabled)this.platformVars[platformVarID]).IsEnabled;
        }
        else
        {
            Debug.LogError("[MUAPlatformManager][CheckIsEnabled] La variable " + platformVarID + " existe pero no es de tipo MAUPlatformVarEnabled");
            return true;
        }
    }
}
