/*
 * Vertical layout group that centers children and leaves their width and height unexpanded.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MAUMenuLayout : VerticalLayoutGroup
{
    protected MAUMenuLayout()
    {
        childForceExpandHeight = false;
        childForceExpandWidth = false;
        childAlignment = TextAnchor.MiddleCenter;
    }
}
