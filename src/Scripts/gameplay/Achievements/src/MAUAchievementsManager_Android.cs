/// <summary>
/// Android variant with no overrides, so it behaves as the base manager.
/// </summary>
public class MAUAchievementsManager_Android : MAUAchievementsManager
{
}
