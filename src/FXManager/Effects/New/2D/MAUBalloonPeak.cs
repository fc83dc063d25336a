/*
 * Places the balloon's peak image horizontally from the balloon width and its corner setting, then
 * shows it; Hide turns it off.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class MAUBalloonPeak : MonoBehaviour {
	
	Image image;
	
	public BallonPeakPosition position;
	
	// Use this for initialization
	void Start () {
		
		image = GetComponent<Image>();
		
	}
	
	public void Show(float balloonWidth, float offsetPercent)
	{
		// Left corners move right by width×percent and right corners move left; width 400 at 0.2
		// gives x=80 or −80. Other values keep the position but still show the image.
		switch (position) {
		
			case BallonPeakPosition.BottomLeft:
			case BallonPeakPosition.TopLeft:
				image.rectTransform.anchoredPosition = new Vector2(balloonWidth * offsetPercent, image.rectTransform.anchoredPosition.y);
			break;
			
			case BallonPeakPosition.TopRight:
			case BallonPeakPosition.BottomRight:
				image.rectTransform.anchoredPosition = new Vector2(balloonWidth * offsetPercent * (-1), image.rectTransform.anchoredPosition.y);
			break;
		}
		
		image.enabled = true;
		
	}
	
	public void Hide()
	{	
		// Calling Hide before Start has cached the Image logs this error.
		if (image != null)
		{
			image.enabled = false;	
		}
		else 
		{
			Debug.LogError("[MAUBalloonPeak] ERROR! Image doesn't exist!");
		}
	}
}
