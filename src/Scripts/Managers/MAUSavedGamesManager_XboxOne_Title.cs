/*
 * A subclass of MAUSavedGamesManager whose constructor only calls the base constructor.
 */
using UnityEngine;

public class MAUSavedGamesManager_XboxOne_Title : MAUSavedGamesManager
{
	public MAUSavedGamesManager_XboxOne_Title() : base()
	{
	}
}
