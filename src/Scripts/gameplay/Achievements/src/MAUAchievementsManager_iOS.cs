/*
 * iOS variant with no overrides, so it behaves as the base manager.
 */
using UnityEngine;

public class MAUAchievementsManager_iOS : MAUAchievementsManager
{
}
