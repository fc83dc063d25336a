// Stand-in for Unity: UnityEngine.Playables; src/ only imports the namespace, so it holds no public type.
namespace UnityEngine.Playables
{
	internal static class PlayablesNamespace
	{
	}
}
