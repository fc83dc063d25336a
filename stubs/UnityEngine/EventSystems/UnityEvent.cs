// Stand-in for Unity: UnityEngine.Events (UnityAction delegates, UnityEvent that calls its listeners).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	public abstract class UnityEventBase
	{
		// Listeners wired "in the inspector": the host adds them with AddPersistentListener; they count in GetPersistentEventCount.
		protected readonly List<Delegate> m_Persistent = new List<Delegate>();
		protected readonly List<Delegate> m_Runtime = new List<Delegate>();

		public int GetPersistentEventCount() { return m_Persistent.Count; }
		public void RemoveAllListeners() { m_Runtime.Clear(); }

		protected void Add(Delegate d) { m_Runtime.Add(d); }
		/// <summary>
		/// This removes only the last matching entry, so a listener added twice is still called
		/// once; Unity's RemoveListener drops every entry with the same target and method.
		/// </summary>
		protected void Remove(Delegate d) { int i = m_Runtime.LastIndexOf(d); if (i >= 0) m_Runtime.RemoveAt(i); }
		protected List<Delegate> Calls()
		{
			List<Delegate> calls = new List<Delegate>(m_Persistent);
			calls.AddRange(m_Runtime);
			return calls;
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { Add(call); }
		public void RemoveListener(UnityAction call) { Remove(call); }
		public void AddPersistentListener(UnityAction call) { m_Persistent.Add(call); }
		public void Invoke() { foreach (Delegate d in Calls()) ((UnityAction)d)(); }
	}

	[Serializable]
	public abstract class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { Add(call); }
		public void RemoveListener(UnityAction<T0> call) { Remove(call); }
		public void AddPersistentListener(UnityAction<T0> call) { m_Persistent.Add(call); }
		public void Invoke(T0 arg0) { foreach (Delegate d in Calls()) ((UnityAction<T0>)d)(arg0); }
	}
}
