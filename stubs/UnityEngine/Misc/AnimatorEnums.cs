// Stand-in for Unity: the Animator enums src/ uses.
namespace UnityEngine
{
	public enum AnimatorUpdateMode
	{
		Normal
	}

	public enum AnimatorCullingMode
	{
		AlwaysAnimate
	}

	public enum AnimatorControllerParameterType
	{
		Float = 1,
		Int = 3,
		Bool = 4,
		Trigger = 9
	}
}
