/*
 * Puts the unbroken material on the skinned mesh in scenes whose name starts with E01 and the
 * broken one in any other scene, checked at Start and again on every level load.
 */
using UnityEngine;

public class E01_ChangeMaterial : MonoBehaviour {
	public Material broken;
	public Material unbroken;
	public SkinnedMeshRenderer mesh;
	/// <summary>
	/// A scene name shorter than three characters makes Substring throw.
	/// </summary>
	void Start () {
		// Check sceneName
		if ((UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Substring(0,3)).Equals("E01")) {
			mesh.material = unbroken;
		} else {
			mesh.material = broken;
		}
	}
	void OnLevelWasLoaded(int level) {
		// Check sceneName
		if ((UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Substring(0,3)).Equals("E01")) {
			mesh.material = unbroken;
		} else {
			mesh.material = broken;
		}
	}
}
