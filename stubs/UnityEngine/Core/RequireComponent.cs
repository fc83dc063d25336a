// Stand-in for Unity: UnityEngine.RequireComponent (AddComponent adds the required components first; MAUWorld names four).
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type[] m_Types;

		public RequireComponent(params Type[] requiredComponents) { m_Types = requiredComponents; }
	}
}
