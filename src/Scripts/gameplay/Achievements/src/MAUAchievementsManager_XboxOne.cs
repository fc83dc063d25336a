/*
 * Xbox One variant, chosen by Initialize on that platform; it inherits base behavior unchanged.
 */
using UnityEngine;

public class MAUAchievementsManager_XboxOne : MAUAchievementsManager
{
}
