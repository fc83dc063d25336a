/*
 * A PS4 subclass of MAUSavedGamesManager whose constructor only calls the base constructor.
 */
using UnityEngine;

public class MAUSavedGamesManager_PS4 : MAUSavedGamesManager
{
    public MAUSavedGamesManager_PS4() : base()
    {
    }	
}
