/*
 * Stores an array of item names that SetItemsName replaces and ItemsName returns as-is.
 */
using UnityEngine;

public class MAUNeedsItems : MonoBehaviour
{
    public string[] ItemsName
    {
        get
        {
            return this.m_ItemsName;
        }
    }

    public void SetItemsName(string[] _vNames)
    {
        this.m_ItemsName = _vNames;
    }

    public string[] m_ItemsName;
}
