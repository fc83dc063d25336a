// Stand-in for Unity's Standard Assets image effects: the Antialiasing camera effect holds its mode (nothing drawn).
namespace UnityStandardAssets.ImageEffects
{
	public enum AAMode { FXAA2 }

	public class Antialiasing : UnityEngine.MonoBehaviour
	{
		public AAMode mode = AAMode.FXAA2;
	}
}
