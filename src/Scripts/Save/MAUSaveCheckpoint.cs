/*
 * Pairs a checkpoint key with an incident string, both set only through the constructor.
 */
using UnityEngine;

public class MAUSaveCheckpoint
{
		public string m_Key;
		public string m_Incident;

		public MAUSaveCheckpoint (string key, string incident)
		{
				m_Key = key;
				m_Incident = incident;
		}
}
