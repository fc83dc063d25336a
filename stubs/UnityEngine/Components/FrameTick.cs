// Stand-in hook (not a Unity name): the per-frame work of the engine's own components, called by the frame loop after the scripts' Update.
namespace UnityEngine
{
	internal static class FrameTick
	{
		internal static void AfterUpdate()
		{
			NavMeshAgent.TickAll(Time.deltaTime);
			Animator.TickAll(Time.deltaTime);
			EventSystems.PlayerClick.Release();
		}
	}
}
