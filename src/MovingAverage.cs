/*
 * Keeps the newest samples in a FIFO queue and averages them on demand, returning zero when empty.
 */
using System.Collections.Generic;
using UnityEngine;

// Media de las últimas muestras (como mucho size)
public class MovingAverage
{
	private int m_Size;
	private Queue<Vector3> m_Samples = new Queue<Vector3>();

	public MovingAverage(int size)
	{
		m_Size = size;
	}

	public void AddSample(Vector3 sample)
	{
		m_Samples.Enqueue(sample);
		// With size 3, the fourth sample pushes out the first; with size 0 every sample is dropped
		// at once.
		if (m_Samples.Count > m_Size)
		{
			m_Samples.Dequeue();
		}
	}

	public Vector3 Average
	{
		get
		{
			if (m_Samples.Count == 0)
			{
				return Vector3.zero;
			}

			Vector3 sum = Vector3.zero;
			foreach (Vector3 sample in m_Samples)
			{
				sum += sample;
			}
			return sum / m_Samples.Count;
		}
	}

	public void Clear()
	{
		m_Samples.Clear();
	}
}
