// Stand-in for Unity: UnityEngine.ScriptableObject (a data asset; Resources.Load fills it from a JSON file).
using System;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type)
		{
			// Calls neither Awake nor OnEnable, unlike Unity, which calls both.
			return (ScriptableObject)Activator.CreateInstance(type, true);
		}

		public static T CreateInstance<T>() where T : ScriptableObject
		{
			return (T)CreateInstance(typeof(T));
		}
	}
}
