using UnityEngine;
using UnityEngine.UI;

/*
	This class is a Component for viewport UI in 2D
*/
public class MAUViewport2D : MonoBehaviour, MAUIViewport {
	
	
	public int m_X = 0;												// Viewport X Position (at lower left corner)
	public int m_Y = 0;												// Viewport Y Position (at lower left corner)
	public int m_Width = 256;										// The width of the viewport texture in pixels
	public int m_Height = 256;										// The height of the viewport texture in pixels	
	public Sprite m_Sprite = null;									// Decorative Sprite for Texture2D in_game 

	public GameObject m_NextViewport;
	public float m_CloseTime = -1f;									// Time in seconds that this viewport will remain open. Values below 0 mean unlimited time.
	public Vector2 m_GodDialogPosition = Vector2.zero;								// The position in this viewport where the God's dialog speak balloons will show up
	public Vector2 m_CharactersDialogPosition = Vector2.zero;							// The position in this viewport where the character's dialog speak will show up
	public bool m_CloseOpenViewports = true;						// Should this viewport close all the viewports open when its get open? 
	public bool m_LockCloseByPlayer = false;						// Should SCUMM prevent the player from closing this viewport? 
	public bool m_IsCinematic = false;								// Should this viewport "simulate" a cinematic by drawing black bands in the screen top and bottom? 
	public bool m_Overlap = false;									// Should this viewport overlap the viewports behind it? 

	public Vector3 hotspotPosition; 
	private bool avoidAutoclose = false; // Set this var to true to preven automatic viewport closing
	private bool m_AlwaysShowInventory = false;                      // Should the inventory be shown while the viewport is open?
	public UIElementState m_State = UIElementState.Hidden; // Do not touch this variable manually, instead use Open/Close methods
	private bool closingViewport = false; // Set to true by MAUViewportMAnager when the viewport is closing
	private MAUVideoPlayer overlapedVideo = null; // This is the video player of another game object, which overlap this viewport
	public bool forceOpenFromCenter = false; // Force to open this viewport from the center
	private float m_fScale;
	private Vector2 m_DefaultPosition;

	void Start () {
		Vector2 viewportsOffset = MAUUtils.CalcViewportsOffset();
		if(m_Y + (int) viewportsOffset.y >= 0){
			m_Y += (int) viewportsOffset.y;
		}
		CreateFrame();
		m_DefaultPosition = new Vector2(m_X, m_Y);
		MAUViewportManager.Instance.RegisterViewport(this);
		gameObject.SetActive(false);
	}

	void CreateFrame(){
		Image frame = this.GetComponent<Image>();
		SpriteRenderer sr = this.GetComponent<SpriteRenderer>();
		if (frame != null) {
			Sprite spriteSource = frame.sprite;
			if(spriteSource != null){
				Texture2D finalSprite = DrawTextureWithFrame(spriteSource);
				frame.sprite = Sprite.Create(finalSprite, new Rect(0, 0, finalSprite.width, finalSprite.height), Vector2.zero);
				RectTransform rt = GetComponent<RectTransform>();
				rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, finalSprite.width);
				rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, finalSprite.height);
			}
		}else if(sr != null){
			Sprite spriteSource = sr.sprite;
			if(spriteSource != null){
				Texture2D finalSprite = DrawTextureWithFrame(spriteSource);
				sr.sprite = Sprite.Create(finalSprite, new Rect(0, 0, finalSprite.width, finalSprite.height), Vector2.zero);
			}
		}else if(m_Sprite != null){
		}
	}

	Texture2D DrawTextureWithFrame(Sprite _spriteSource){
		Texture2D source = _spriteSource.texture;
		Color[] sourcePixels = source.GetPixels(0, 0, (int)_spriteSource.textureRect.width, (int)_spriteSource.textureRect.height);
		Texture2D texture = new Texture2D((int)_spriteSource.textureRect.width + 16, (int)_spriteSource.textureRect.height + 16, TextureFormat.RGBA32, false, false);
		Color[] pixels = new Color[texture.width * texture.height];
		for (int i = 0; i < pixels.Length; i++) {
			pixels[i] = Color.white;
		}
		texture.SetPixels(0, 0, texture.width, texture.height, pixels);
		texture.SetPixels(8, 8, (int)_spriteSource.textureRect.width, (int)_spriteSource.textureRect.height, sourcePixels);
		texture.Apply();
		return texture;
	}
	
	// Update is called once per frame
	void Update () {
		if (m_Overlap || MAUViewportManager.Instance.ForceOverlapCurrentViewport) {
			m_fScale = 1f;
		}
	}
	
	//
	// MAUIViewport Functions
	//
	
	public void OnOpen(bool fromCenter, bool animate) {
		m_State = UIElementState.Visible;
	}

	public void OnClose(bool animate) {
		m_State = UIElementState.Hidden;
		m_X = (int) m_DefaultPosition.x;
		m_Y = (int) m_DefaultPosition.y;
		gameObject.SetActive(false);
	}
	
	public void SetCamera(Camera _camera) {
	}
	
	public void SetScreenPosition(int _iX, int _iY) {
		m_X = _iX;
		m_Y = _iY;
	}

	public void RefindSubhotspots(bool includeInactive = false) { }
	
	//
	// Properties
	//
	public string Name { get { return gameObject.name; } }
	public float CloseTime { get { return m_CloseTime; } }
	public Texture FinalRenderTexture { get { return null; } }
	
	public int X { get { return m_X; } }
	public int Y { get { return m_Y; } }
	public int Width { get { return m_Width; } }
	public int Height { get { return m_Height; } }

	public int OriginalX { get { return m_X; } }
	public int OriginalY { get { return m_Y; } }
	public int OriginalWidth { get { return m_Width; } }
	public int OriginalHeight { get { return m_Height; } }
	public float Scale { get { return m_fScale; } }
	
	public GameObject UnityGameObject { get { return gameObject; } }
	public Camera ViewportCamera { get { return null; } }
	public Vector2 GodDialogPosition { get { return m_GodDialogPosition; } }
	public Vector2 CharactersDialogPosition { get { return m_CharactersDialogPosition; } }
	public bool CloseOpenViewports { get { return m_CloseOpenViewports; } }
	public bool LockCloseByPlayer { get { return m_LockCloseByPlayer; } }
	public MAUViewportCommonSettings CommonSettings { get {return GetComponent<MAUViewportCommonSettings>(); } }

	public bool IsCinematic { get { return m_IsCinematic; } }
	public bool IsFullScreen { get { return false; } }
	public bool Overlap { get { return m_Overlap; } }

	public Vector3 HotspotPosition {get{return hotspotPosition;} set{hotspotPosition = value;}}
	public bool AvoidAutoclose {get{return avoidAutoclose;} set{avoidAutoclose = value;}}
	public bool AlwaysShowInventory {get{return m_AlwaysShowInventory;} set{m_AlwaysShowInventory = value;}}
	public UIElementState State { get { return m_State; } }
	public bool IsClosingViewport {get{return closingViewport;} set{closingViewport = value;}}
	public MAUVideoPlayer OverlapedVideo {get{return overlapedVideo;} set{overlapedVideo = value;}}
	public bool ForceOpenFromCenter {get{return forceOpenFromCenter;} set{forceOpenFromCenter = value;}}
}
