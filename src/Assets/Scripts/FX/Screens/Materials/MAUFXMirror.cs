/*
 * Renders m_Camera into a render texture with a 24-bit depth buffer, created once in Start. Each
 * frame it puts that texture on the mirror plane's material as _MainTex.
 */
using UnityEngine;

public class MAUFXMirror : MonoBehaviour {

	public Camera m_Camera;
	public MeshRenderer m_MirrorPlane;
	private RenderTexture m_MirrorTexture;
	public int m_MirrorWidth = 128;
	public int m_MirrorHeight = 128;
	
	void Start () {

		m_MirrorTexture = new RenderTexture(m_MirrorWidth, m_MirrorHeight, 24);
		m_MirrorTexture.Create ();

		m_Camera.targetTexture = m_MirrorTexture;
	}
	
	void Update () {

		if (m_MirrorTexture != null && m_MirrorPlane != null)
		{	
			// Reading .material gives this renderer its own material instance.
			m_MirrorPlane.material.SetTexture ("_MainTex", m_MirrorTexture);
		}

	}
}
