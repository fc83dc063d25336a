/*
 * PS4 variant, chosen by Initialize on that platform; it inherits all base behavior unchanged.
 */
using UnityEngine;

public class MAUAchievementsManager_PS4 : MAUAchievementsManager
{
}
