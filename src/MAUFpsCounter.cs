/*
 * Measures frame rate over fixed time windows and shows it as text and as a scrolling bar chart on
 * a screen-space overlay canvas built at runtime. Start creates the canvas, a text label, and a
 * screen-wide, 200-pixel-tall image backed by its own texture. Update accumulates per-frame rates,
 * and once each m_UpdateInterval elapses it updates FPS, MinFPS, MaxFPS and AvgFPS before calling
 * UpdateUI. UpdateUI writes the label and paints one texture column per window, moving right and
 * wrapping. SaveTexture dumps the current chart as a PNG.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class MAUFpsCounter : MonoBehaviour
{
    public float FPS
    {
        get;
        set;
    }
    
    public float MinFPS
    {
        get;
        set;
    }
    
    public float AvgFPS
    {
        get;
        set;
    }
    
    public float MaxFPS
    {
        get;
        set;
    }
    
    public bool m_ShowText = true;
    public bool m_ShowChart = true;
    public float m_UpdateInterval = 0.5f;
    public Color m_TextColor = Color.white;
    public Font m_TextFont;
    
    /// <summary>
    /// Running sum of timeScale/deltaTime for each frame in the current window; Update divides it
    /// by m_iFrames to get FPS.
    /// </summary>
    private float m_fAccum = 0.0f;
    /// <summary>
    /// Seconds left in the current window; it counts down from m_UpdateInterval.
    /// </summary>
    private float m_fTimeLeft = 0.0f;
    private int m_iFrames = 0;
    
    private Canvas m_Canvas;
    private Text m_Text;
    private Image m_Image;
    
    private Texture2D m_Texture;
    /// <summary>
    /// Texture column that the next window's bar is drawn into; it wraps to 0 at the texture width.
    /// </summary>
    private int m_iImageX = 0;

    void Start()
    {
        m_fTimeLeft = m_UpdateInterval;
        
        GameObject _canvasGameObject = new GameObject("FPSCanvas", typeof(Canvas));
        _canvasGameObject.layer = LayerMask.NameToLayer("Ingame UI");
        m_Canvas = _canvasGameObject.GetComponent<Canvas>();
        m_Canvas.renderMode = RenderMode.ScreenSpaceOverlay;
        m_Canvas.worldCamera = Camera.main;
        m_Canvas.sortingOrder = 10;

        GameObject _text = new GameObject("Text", typeof(Text));
        _text.layer = LayerMask.NameToLayer("Ingame UI");
        _text.transform.SetParent(_canvasGameObject.transform);
        
        m_Text = _text.GetComponent<Text>();
        m_Text.font = m_TextFont;
        m_Text.color = m_TextColor;
        
        RectTransform _textTransform = _text.GetComponent<RectTransform>();
        _textTransform.anchoredPosition = new Vector2(0, 0);
        _textTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 160);

        GameObject _image = new GameObject("Image", typeof(Image));
        _image.layer = LayerMask.NameToLayer("Ingame UI");
        _image.transform.SetParent(_canvasGameObject.transform);
            
        m_Image = _image.GetComponent<Image>();
        m_Image.material = new Material(Shader.Find("Transparent/Diffuse"));
        
        RectTransform _imageTransform = _image.GetComponent<RectTransform>();
        _imageTransform.anchoredPosition = new Vector2(0, 0);
        _imageTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, Screen.width);
        _imageTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 200);

        // The texture matches the image, one column per screen pixel and 200 rows, so a bar cannot
        // be taller than 200 pixels whatever the FPS.
        m_Texture = new Texture2D(Screen.width, 200, TextureFormat.RGBA32, false, false);
        for(int y = 0; y < m_Texture.height; y ++)
        {
            for(int x = 0; x < m_Texture.width; x ++)
            {
                m_Texture.SetPixel(x, y, new Color(1, 1, 1, 0));
            }
        }
        // MinFPS starts high so that the first reading of at least 1 replaces it, while MaxFPS
        // starts at 0 and takes the first reading.
        MinFPS = 500;
    }

    void Update()
    {
        m_fTimeLeft -= Time.deltaTime;
        // For example, 30 frames at deltaTime 1/60 and timeScale 1 add up to 1800, so FPS is
        // 1800/30 = 60; with timeScale 0 every reading is 0.
        m_fAccum += Time.timeScale / Time.deltaTime;
        ++m_iFrames;
        
        if (m_fTimeLeft <= 0.0)
        {
            FPS = m_fAccum / m_iFrames;
            
            if (MaxFPS < FPS)
                MaxFPS = FPS;
            // Readings below 1, such as those taken while timeScale is 0, never lower MinFPS.
            if (MinFPS > FPS && FPS >= 1)
                MinFPS = FPS;
             
            // Halves the previous average and adds half the new reading, so AvgFPS 40 with FPS 60
            // gives 50, and older windows lose half their weight each time.
            AvgFPS = (AvgFPS + FPS) / 2.0f;
        
            // The counters are reset only after the statistics above have read them.
            m_fTimeLeft = m_UpdateInterval;
            m_fAccum = 0.0f;
            m_iFrames = 0;
            UpdateUI();
        }
    }

    void UpdateUI()
    {
        if (m_ShowText && m_Text != null)
        {
            m_Text.text = GetFPSString();
        }
        
        if (m_ShowChart && m_Image != null && m_Texture != null)
        {
            Color[] _colors = new Color[m_Texture.height];
            
            for (int i = 0; i < m_Texture.height; i ++)
            {
                // Rows whose index is below FPS are filled, so FPS 25.5 paints rows 0 to 25 yellow
                // and leaves the rest transparent; the color is green above 30, yellow above 20
                // and red otherwise.
                if (i < FPS)
                {
                    if (FPS > 30)
                        _colors[i] = Color.green;
                    else if (FPS > 20)
                        _colors[i] = Color.yellow;
                    else
                        _colors[i] = Color.red;
                }
                else
                {
                    _colors[i] = new Color(1, 1, 1, 0);
                }
            }
            
            // Writes a single one-pixel-wide column at m_iImageX, and Apply uploads it so the
            // sprite shows the change.
            m_Texture.SetPixels(m_iImageX, 0, 1, m_Texture.height, _colors);
            m_Texture.Apply();
            
            // A new sprite covering the whole texture is made for each window, with its pivot at
            // the bottom-left corner.
            m_Image.sprite = Sprite.Create(m_Texture, new Rect(0, 0, m_Texture.width, m_Texture.height), Vector2.zero);
            
            m_iImageX ++;
            if (m_iImageX >= m_Texture.width)
                m_iImageX = 0;
        }
    }

    public string GetFPSString()
    {
        // Two decimals, for example "59.87 FPS".
        return string.Format("{0:F2} FPS", FPS);

    }
    
    public void SaveTexture()
    {
        if (m_Texture != null)
        {
            // Writes the chart as a PNG into the application's data folder, replacing any earlier
            // result.
            File.WriteAllBytes(Application.dataPath + "//benchmark_result.png", m_Texture.EncodeToPNG());
        }
    }
}
