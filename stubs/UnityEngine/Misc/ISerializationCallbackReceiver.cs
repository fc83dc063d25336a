// Stand-in for Unity: UnityEngine.ISerializationCallbackReceiver.
namespace UnityEngine
{
	public interface ISerializationCallbackReceiver
	{
		void OnBeforeSerialize();
		void OnAfterDeserialize();
	}
}
