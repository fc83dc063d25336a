/*
 * Counts frames over roughly refreshEach seconds and writes the average rate into a UI Text,
 * colored by threshold.
 */
using UnityEngine;
using UnityEngine.UI;

public class MAUSimpleFpsDisplay : MonoBehaviour
{
    public Text text;
    int frames = 0;
    Rect rect;
    float refreshTime = 0;
    public float refreshEach = 1.0f;

    void Update()
    {
        ++frames;
        refreshTime += Time.deltaTime;

        // While text is null the window never closes, so frames and refreshTime keep growing.
        if (refreshTime > refreshEach && text != null)
        {
            // For example, 75 frames in 1.02 s gives 73.53, shown green; values from 30 to 60
            // inclusive show yellow.
            var fps = frames / refreshTime;

            if (fps < 30)
                text.color = Color.red;

            else if(fps > 60)
                text.color = Color.green;

            else
                text.color = Color.yellow;

            text.text = fps.ToString("0.00");
            refreshTime = 0;
            frames = 0;
        }
    }

    void OnGUI()
    {
    }
}
