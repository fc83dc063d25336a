/*
 * Holds a label text and color for editor use, switches itself off when it starts, and shares one
 * lazily built, centered, 32-point light-grey GUIStyle across all instances.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MAUEditorLabel : MonoBehaviour {
    public string text;

    [SerializeField]
    private Color m_TextColor = Color.white;

    private static GUIStyle style;

    void Start() {
        this.enabled = false;
    }

    void OnDrawGizmos() {
    }

    private static GUIStyle Style {
        get {
            if(style == null) {
                style = new GUIStyle();
                style.alignment = TextAnchor.MiddleCenter;
                style.normal.textColor = new Color(0.9f, 0.9f, 0.9f);
                style.fontSize = 32;
            }

            return style;
        }
    }
}
