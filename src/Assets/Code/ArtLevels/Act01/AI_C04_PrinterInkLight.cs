/*
 * Blinks the printer's ink light by fading its red material colour between opaque and fully
 * transparent until incident C00_Cartridge becomes Lost.
 */
using UnityEngine;

public class AI_C04_PrinterInkLight : MonoBehaviour {
	
	private Renderer rend;
    private Color colorStart = new Color(0xFF,0x1D,0x20,0xFF)/0xFF;
    private Color colorEnd = new Color (0xff, 0x1d, 0x20, 0x00) / 0xff;
    private float duration = 0.6f;	// blink duration
	
	void Start () {
		rend = GetComponent<Renderer>();
		rend.material.color = colorEnd;
	}

	void Update () {
		if (!MAUSL.CheckIncidentState("C00_Cartridge", "Lost")) {
			// PingPong over 0.6 s makes t rise from 0 to 1 and fall back, so one full blink takes
			// 1.2 s.
			float t = Mathf.PingPong(Time.time, duration) / duration;
			rend.material.color = Color.Lerp(colorStart, colorEnd, t);
		}
	}
}
