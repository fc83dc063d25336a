// Stands in for 2D Toolkit's namespace tk2dRuntime.TileMap: the game only names it in `using` lines, so it holds no public type.
namespace tk2dRuntime.TileMap
{
	internal static class TileMapNamespace
	{
	}
}
