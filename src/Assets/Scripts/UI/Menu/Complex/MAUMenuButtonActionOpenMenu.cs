/*
 * Lets a click on the sibling MAUMenuButton switch menus: Awake subscribes OnClick to that button,
 * and OnDestroy unsubscribes it. On click it asks the global menu window manager to show the
 * chosen window, doing nothing when that window is NONE.
 */
using UnityEngine;

[RequireComponent(typeof(MAUMenuButton))]
public class MAUMenuButtonActionOpenMenu : MonoBehaviour
{
    public MAUMenuWindowManager.Window windowToOpen;

    private MAUMenuButton button;

    void Awake()
    {
        this.button = this.GetComponent<MAUMenuButton>();
        if(this.button != null)
        {
            this.button.AddOnClickListener(this.OnClick);
        }
        else
        {
            Debug.LogError("[MAUMenuButtonActionOpenMenu] Este componente en el GameObject " + this.name + " necesita un componente MAUMenuButton hermano para funcionar");
        }
    }

    void OnDestroy()
    {
        if (this.button != null)
        {
            // Passing the same method group matches, because delegates with the same target and
            // method are equal as dictionary keys in the button.
            this.button.RemoveOnClickListener(this.OnClick);
        }
    }

    public void OnClick()
    {
        if (this.button == null || this.windowToOpen == MAUMenuWindowManager.Window.NONE)
        {
            return;
        }

        Debug.Log("[MAUMenuButtonActionOpenMenu] Cambiando de menu a: " + this.windowToOpen.ToString());
        MAUWorld.Instance.UIController.MenuWindowManager.Show(this.windowToOpen);
    }
}
