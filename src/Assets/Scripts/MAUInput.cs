using UnityEngine;

// Posición del ratón relativa al área de juego (GameScreenRect, sin la franja inferior en 4:3), calculada una vez por frame
public static class MAUInput
{
    private static bool dirty = true;
    private static Vector3 m_MousePosition;

    public static Vector3 mousePosition
    {
        get
        {
            if (dirty)
            {
                m_MousePosition = Input.mousePosition;
                m_MousePosition.x -= MAUResolutionManager.GameScreenRect.x;
                m_MousePosition.y -= MAUResolutionManager.GameScreenRect.y;
                dirty = false;
            }
            return m_MousePosition;
        }
    }

    public static void SetDirty()
    {
        dirty = true;
    }
}
