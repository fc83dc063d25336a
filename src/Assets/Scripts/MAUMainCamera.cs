using UnityEngine;

public class MAUMainCamera : MonoBehaviour
{
    public Texture black;
    public Color color;

	// Use this for initialization
	void Start()
    {
    }
	
	// Update is called once per frame
	void Update()
    {
    }

    void OnGUI()
    {
        GUI.color = color;
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), black);
    }
}
