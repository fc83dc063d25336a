/*
 * Keeps the required Antialiasing image effect in step with a shared static mode. A null mode
 * disables the effect, and any other value enables it and sets that mode. Awake caches the
 * component and listens for AntialiasingType messages. If the world is already loaded, Awake
 * applies the static mode at once; otherwise it applies it when the world-initialized message
 * arrives. OnEnable reapplies the mode only while the debug flag is set.
 */
using UnityEngine;

[RequireComponent(typeof(UnityStandardAssets.ImageEffects.Antialiasing))]
public class MAUAntialiasing : MonoBehaviour {

	/// <summary>
	/// Null means the effect is switched off when this value is applied.
	/// </summary>
	public static UnityStandardAssets.ImageEffects.AAMode? antialiasMode = null;
	public static bool antialiasDebugEnabled = false;

	UnityStandardAssets.ImageEffects.Antialiasing antialiasingComponent;
	
	// Use this for initialization
	void Awake () 
	{
		antialiasingComponent = GetComponent<UnityStandardAssets.ImageEffects.Antialiasing>();
		
		MAUMessaging.AddListener(GameEvent.AntialiasingType, OnAntialiasingType);
		if (!MAUWorld.isLoaded) {
			MAUMessaging.AddListener(GameEvent.MAUWorldInitialized, OnMAUWorldInitialized, true);
		} else {
			OnAntialiasingType(GameEvent.AntialiasingType, new object[] { antialiasMode});
		}
	}
	void OnDestroy()
	{
		// Don't forget to unregister!
		MAUMessaging.RemoveListener(GameEvent.AntialiasingType, OnAntialiasingType);
	}

	void OnEnable()
	{
		// Without the debug flag, re-enabling the object keeps whatever state the effect already
		// had.
		if (antialiasDebugEnabled) {
			OnAntialiasingType(GameEvent.AntialiasingType, new object[]{antialiasMode});
		}
	}

	// Event management.
	bool OnAntialiasingType(GameEvent gameEvent, object[] param)
	{
		// Malformed messages and calls made before Awake caches the component are ignored.
		if (param != null && param.Length == 1 && antialiasingComponent != null) {
			var antialiasModeNullable = (UnityStandardAssets.ImageEffects.AAMode?)(param[0]);
			if (antialiasModeNullable == null) {
				antialiasingComponent.enabled = false;
			} else {
				antialiasingComponent.enabled = true;
				antialiasingComponent.mode = (UnityStandardAssets.ImageEffects.AAMode)antialiasModeNullable;
			}
		}

		return false;
	}


	bool OnMAUWorldInitialized(GameEvent gameEvent, object[] param)
	{
		OnAntialiasingType(GameEvent.AntialiasingType, new object[] {antialiasMode});
		return false;
	}
}
