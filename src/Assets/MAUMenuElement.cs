/*
 * Base component for menu elements: it holds the owning MAUMenuWindow, an initialized flag that
 * subclasses test so setup runs once, and empty virtual Unity and show/hide hooks for subclasses
 * to override.
 */
using UnityEngine;

public class MAUMenuElement : MonoBehaviour
{
    public bool rootElement = false;

    private MAUMenuWindow parentWindow = null;
    protected bool initialized = false;

    public enum State
    {
        Unfocus = 0,
        Focus,
        Pressed,
        Disabled
    }

    public string Name
    {
        get { return gameObject.name; }
    }

    public MAUMenuWindow ParentWindow
    {
        get { return parentWindow; }
        set { parentWindow = value; }
    }

    public bool Initialized
    {
        get { return initialized; }
    }

    public virtual void Initialize()
    {
        if (!Initialized)
        {
            initialized = true;
        }
    }

    // Use this for initialization
    public virtual void Start () {
		
	}

    public virtual void OnEnable()
    {
    }

    public virtual void OnDisable()
    {
        
    }
    public virtual void OnDestroy()
    {
    }

    // Update is called once per frame
    public virtual void Update () {
		
	}

    /// <summary>
    /// Walks up the ancestors and stops at the first one with a MAUMenuWindow, when parents run
    /// out, or after stepping onto an ancestor whose parent is the scene root, which is left
    /// unchecked; in Root &gt; A &gt; B &gt; this, B is checked and A is not. Logs an error if no
    /// window is found.
    /// </summary>
    private void FindParentWindow()
    {
        Transform parent = transform.parent;
        while (parent != null && parentWindow == null)
        {
            parentWindow = parent.GetComponent<MAUMenuWindow>();
            if (parentWindow == null)
            {
                parent = parent.parent;
            }

            if (parent != null && parent.parent == transform.root)
            {
                break;
            }
        }

        if (parentWindow == null)
        {
            Debug.LogError("[MAUMenuElement] El elemento " + Name + " es huerfano pues no cuelga de ninguna MAUMenuWindow :'(");
        }
    }

    public virtual void OnShow()
    {
    }    

    public virtual void OnShowEnds()
    {
    }

    public virtual void OnHide()
    {
    }

    public virtual void OnHideEnds()
    {
    }
}
