/*
 * Bootstraps the scene. If the shared world isn't ready it shows a loading canvas, adds the
 * gamepad component, and spawns the world prefab so it survives scene loads. It then waits at
 * least one second, polls each frame until the world is initialized, and swaps to the main UI
 * before starting the main init coroutine.
 */
using System.Collections;
using UnityEngine;

public class MAUKickStart : MonoBehaviour
{
	public Canvas canvasInitLoad;

	private IEnumerator Start()
	{
		if (MAUWorld.Instance == null || !MAUWorld.Instance.isInitialized)
		{
			canvasInitLoad.gameObject.SetActive(true);
		}
		base.gameObject.AddComponent<MAUGamePad>();
		if (!MAUWorld.isLoaded)
		{
			GameObject mauWorldGO = Object.Instantiate(Resources.Load("MAUv1/MAUWorld")) as GameObject;
			if (mauWorldGO != null)
			{
				Object.DontDestroyOnLoad(mauWorldGO);
			}
		}
		yield return new WaitForSeconds(1f);
		while (MAUWorld.Instance == null || !MAUWorld.Instance.isInitialized)
		{
			yield return null;
		}
		canvasInitLoad.gameObject.SetActive(false);
		MAUWorld.Instance.UIController.main.gameObject.SetActive(true);
		StartCoroutine(MAUMain.Instance.Initialize());
		// Assumes this object has at least one child; GetChild(0) throws otherwise.
		base.transform.GetChild(0).gameObject.SetActive(true);
	}

	private void OnPlayerPrefsInitializedLocal()
	{
		UnityEngine.Debug.LogError("[MAUKickStart] PlayerPrefs Initialized");
	}
}
