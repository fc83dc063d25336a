/*
 * Looks upward through a GameObject's ancestors for the nearest MAUMenuWindow component and logs
 * an error when none is found.
 */
using UnityEngine;

public class MAUMenuUtils
{
    public static MAUMenuWindow FindParentWindow(GameObject childObject)
    {
        MAUMenuWindow parentWindow = null;

        // Starts at the parent, so a window component on the child object itself is never
        // returned.
        Transform parent = childObject.transform.parent;
        while (parent != null && parentWindow == null)
        {
            parentWindow = parent.GetComponent<MAUMenuWindow>();
            if (parentWindow == null)
            {
                parent = parent.parent;
            }

            // The search stops once the walk reaches the hierarchy root.
            if (parent != null && parent == childObject.transform.root)
            {
                break;
            }
        }

        if (parentWindow == null)
        {
            Debug.LogError("[MAUMenuElement] El elemento " + childObject.name + " es huerfano pues no cuelga de ninguna MAUMenuWindow :'(");
        }

        // Null when no window was found, after the error above has been logged.
        return parentWindow;
    }
}
