using UnityEngine;

public class AutoRotate : MonoBehaviour {

	public Vector3 velocity = new Vector3(0, 2, 0);

	// Use this for initialization
	void Start() {

	}

	// Update is called once per frame
	void Update() {
		this.transform.Rotate(velocity);
	}
}
