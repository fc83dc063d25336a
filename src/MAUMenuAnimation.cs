/*
 * Base for menu element animations: Awake caches the sibling MAUMenuElement and RectTransform, and
 * subclasses override OnShow and OnHide, whose false result means no element was found.
 */
using UnityEngine;

public class MAUMenuAnimation : MonoBehaviour
{
	protected MAUMenuElement menuElement;
	protected RectTransform rectTransform;
	protected bool initialized;

	public bool Initialized { get { return initialized; } }

	private void Awake()
	{
		menuElement = GetComponent<MAUMenuElement>();
		if(menuElement == null)
		{
			Debug.LogError("[MAUMenuAnimation] Hay una animacion que no tiene un componente MAUMenuElement con el que trabajar");
			return;
		}
		rectTransform = GetComponent<RectTransform>();
	}

	public virtual void Initialize()
	{
		if(!Initialized)
		{
			initialized = true;
		}
	}

	/// <summary>
	/// Subclasses call this first and abort when it returns false.
	/// </summary>
	public virtual bool OnShow()
	{
		return menuElement != null;
	}

	public virtual bool OnHide()
	{
		return menuElement != null;
	}

	public virtual void Reset()
	{
	}
}
