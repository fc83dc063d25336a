/*
 * Builds a hint marker for every visible top-level hotspot, shuffles them and reveals them one
 * after another. Active optionally clears old markers first. It then collects hotspots from
 * MAUHotspotManager, randomizes the list and schedules each marker's Show with growing delays.
 * Markers remove themselves through RemoveHelper once their animation limit is reached.
 */
using System.Collections.Generic;
using UnityEngine;

public class MAUHotspotHelperManager : MonoBehaviour
{
	public MAUHotspotHelper m_helperTemplate;

	public float m_activeHotspotOffset = 1f;

	public int m_helperAnimTimes = 2;

	private List<MAUHotspotHelper> m_helpers = new List<MAUHotspotHelper>();

	public void Active(bool forceClear = false)
	{
		if (forceClear)
		{
			Clear();
		}
		GetHotspots();
		ShuffleHotspots();
		ActiveAll();
	}

	public void AddHelper(MAUHotspot hotspot)
	{
		MAUHotspotHelper helper = Object.Instantiate(m_helperTemplate);
		helper.transform.SetParent(base.transform);
		helper.rect.localScale = Vector3.one;
		helper.name = hotspot.FullName;
		helper.m_manager = this;
		// Custom positions are already in UI space and only get the bottom space added; otherwise
		// the world position is converted to screen space first.
		if (hotspot.OverrideButtonHotspotPosition)
		{
			helper.SetPosition(hotspot.customButtonHotspotPosition + new Vector2(0f, MAUResolutionManager.BottomSpace));
		}
		else
		{
			helper.SetPosition((Vector2)(MAUResolutionManager.GetCalcFinalScreenPosition(hotspot.transform.position) + new Vector3(0f, MAUResolutionManager.BottomSpace, 0f)));
		}
		m_helpers.Add(helper);
	}

	public void RemoveHelper(MAUHotspotHelper helper)
	{
		if (m_helpers.Contains(helper))
		{
			m_helpers.Remove(helper);
			Object.Destroy(helper.gameObject);
		}
	}

	public void Clear()
	{
		foreach (MAUHotspotHelper helper in m_helpers)
		{
			Object.Destroy(helper.gameObject);
		}
		m_helpers.Clear();
	}

	private void GetHotspots()
	{
		foreach (KeyValuePair<string, Dictionary<string, MAUHotspot>> group in MAUHotspotManager.Instance.HotspotsDictionary)
		{
			foreach (KeyValuePair<string, MAUHotspot> entry in group.Value)
			{
				if (!entry.Value.IsSubHotspot && !entry.Value.IsHiddenOnUI && entry.Value.gameObject.activeSelf)
				{
					AddHelper(entry.Value);
				}
			}
		}
	}

	/// <summary>
	/// Fisher–Yates shuffle. With 3 helpers it swaps slot 2 with a random index from 0 to 2, then
	/// slot 1 with 0 or 1.
	/// </summary>
	private void ShuffleHotspots()
	{
		System.Random random = new System.Random();
		int remaining = m_helpers.Count;
		while (remaining > 1)
		{
			remaining--;
			int index = random.Next(remaining + 1);
			MAUHotspotHelper value = m_helpers[index];
			m_helpers[index] = m_helpers[remaining];
			m_helpers[remaining] = value;
		}
	}

	private void ActiveAll()
	{
		for (int i = 0; i < m_helpers.Count; i++)
		{
			// Helper i appears after i × m_activeHotspotOffset seconds, so three helpers at the
			// default of 1 appear at 0, 1 and 2 s.
			m_helpers[i].Invoke("Show", (float)i * m_activeHotspotOffset);
		}
	}
}
