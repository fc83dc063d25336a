/*
 * Marks the screen area where a hotspot reacts to the cursor, as a byte mask loaded from a
 * per-scene file in StreamingAssets, and provides tools to draw, preview and save that mask. At
 * runtime the zone listens for incident events. After incidents are adjusted, and whenever one
 * changes, RefreshActiveZone picks the file whose condition matches, and OpenCoroutine loads its
 * bounding rectangle and mask, unpacking run-length data when needed. Each cursor check tests the
 * mouse against that mask and can claim the manager's current hotspot by priority. For editing,
 * Show paints the mask into a full-screen preview texture, and SaveHotZone packs that texture into
 * a file and reopens it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MAUHotZone : MonoBehaviour
{
    /// <summary>
    /// DEFAULT maps to the plain file name; any other value appends its integer, so ZONE_2 on an
    /// object named "Door" reads "Door_2.hotZone".
    /// </summary>
    public enum ZoneNumber { DEFAULT, ZONE_1, ZONE_2, ZONE_3, ZONE_4, ZONE_5 };

    [HideInInspector]
    public Color textureColor = new Color( 1.0f,0.5f,0.0f,0.5f );
    [HideInInspector]
    public int brushWidth = 5;
    [HideInInspector]
    public int eraserWidth = 20;
    [HideInInspector]
    public bool compress = true;

    /// <summary>
    /// Each entry pairs an incident condition with the zone file to load while it holds; the first
    /// matching entry wins.
    /// </summary>
    public ConditionalHotZone[] conditionalZones;

    /// <summary>
    /// Seleccionado en el inspector
    /// </summary>
    [HideInInspector]
    public int selectedZone;

    /// <summary>
    /// Seleccionado en runtime, según el estado de las incidencias
    /// </summary>
    ZoneNumber currentZone = ZoneNumber.DEFAULT;

    [HideInInspector]
    public int priority;

    [HideInInspector]
    public bool editing;
    [HideInInspector]
    public bool showDrawingTexture;
    [HideInInspector]
    public bool eraserTool;
    [HideInInspector]
    public bool brushTool = true;
    [HideInInspector]
    public bool bucketTool;

    /// <summary>
    /// Bounding box of the mask in reference-resolution pixels; hotZoneData[0, 0] sits at (xMin,
    /// yMin).
    /// </summary>
    Rect rect;

    /// <summary>
    /// One byte per pixel inside rect, indexed [x, y]; any value above zero counts as inside the
    /// zone.
    /// </summary>
    [HideInInspector]
    public byte[,] hotZoneData;
    bool freeDrawing;
    Texture2D drawingTexture;
    Vector2? lastMousePosition;

    MAUHotspot hotspot;

    bool shiftPressed;

    /// <summary>
    /// Counters shared by all instances: OpenCoroutine adds one zone and the mask's byte count,
    /// while SaveHotZone and OnDestroy subtract them.
    /// </summary>
    public static int totalZones;   // Just for debug
    public static int totalMemory;  // Just for debug


    public static Texture2D brush;
    public static Texture2D bucket;
    public static Texture2D eraser;

    void Awake()
    {
        hotspot = GetComponent<MAUHotspot>();

        // Subscribed in Awake and removed only in OnDestroy, so the zone keeps hearing this event
        // while disabled. The IncidentChanged listener is added only once this event arrives.
        MAUMessaging.AddListener(GameEvent.IncidentsAdjusted, OnIncidentsAdjusted, true );
    }

    // Use this for initialization
    void Start()
    {
    }

    void OnEnable()
    {
        MAUMessaging.AddListener(GameEvent.CheckHotspotUnderCursor, OnCheckHotspotUnderCursor);

        // Refreshes skip zones whose object is inactive, so a zone enabled after incidents were
        // adjusted forces a reload to catch up.
        if (incidentsAdjusted)
            RefreshActiveZone(true);
    }

    void OnDisable()
    {
        MAUMessaging.RemoveListener(GameEvent.CheckHotspotUnderCursor, OnCheckHotspotUnderCursor);
        // Clearing the flag here keeps a load that is still flagged as running from blocking
        // RefreshActiveZone once the zone is enabled again.
        opening = false;
    }

    void OnDestroy()
    {
        MAUMessaging.RemoveListener(GameEvent.CheckHotspotUnderCursor, OnCheckHotspotUnderCursor);
        MAUMessaging.RemoveListener(GameEvent.IncidentChanged, OnIncidentChanged);
        MAUMessaging.RemoveListener(GameEvent.IncidentsAdjusted, OnIncidentsAdjusted);

        if (hotZoneData != null)
        {
            totalMemory -= hotZoneData.Length;
            hotZoneData = null;
            totalZones--;
        }

        // Hide destroys the preview texture and asks for a reload, which RefreshActiveZone skips
        // when the object is no longer active in the hierarchy.
        Hide();
    }

    bool OnCheckHotspotUnderCursor( GameEvent gameEvent, object[] param )
    {

        if (hotZoneData != null && enabled )
        {
            // The mouse is read in reference-resolution units and shifted down by BottomSpace to
            // line up with rect. With rect.xMin 100 and yMin 50, a shifted mouse at (130, 80)
            // reads hotZoneData[30, 30].
            Vector3 mousePosition = MAUResolutionManager.GetMousePositionUsingReferenceResolution();
            mousePosition.y -= MAUResolutionManager.BottomSpace;
            if ( mousePosition.x > rect.xMin && mousePosition.x < rect.xMax && mousePosition.y > rect.yMin && mousePosition.y < rect.yMax && hotZoneData[(int)(mousePosition.x-rect.xMin), (int)(mousePosition.y-rect.yMin)] > 0)
            {
                if (MAUHotspotManager.Instance.CurrentHotspotUnderCursor != null)
                {
                    // A hotspot already under the cursor keeps it unless its zone has a lower
                    // priority; one with no zone is not replaced here.
                    if (MAUHotspotManager.Instance.CurrentHotspotUnderCursor.hotZone != null && MAUHotspotManager.Instance.CurrentHotspotUnderCursor.hotZone.priority < priority)
                        MAUHotspotManager.Instance.CurrentHotspotUnderCursor = hotspot;
                }
                else
                    MAUHotspotManager.Instance.CurrentHotspotUnderCursor = hotspot;
            }
        }
        return false;
    }

    bool incidentsAdjusted;

    bool OnIncidentsAdjusted( GameEvent gameEvent, object[] param )
    {
        incidentsAdjusted = true;
        RefreshActiveZone();
        MAUMessaging.AddListener(GameEvent.IncidentChanged, OnIncidentChanged );
        
        return false;
    }

    bool OnIncidentChanged( GameEvent gameEvent, object[] param )
    {
        RefreshActiveZone();
        return false;
    }

    /// <summary>
    /// Does nothing while the object is inactive or a load is running. Without conditional zones,
    /// the default file loads only when no mask is held or a reload is forced.
    /// </summary>
    void RefreshActiveZone(bool forceReload = false )
    {
        if( this == null || gameObject == null || !gameObject.activeInHierarchy || opening )
            return;

        if ( conditionalZones == null || conditionalZones.Length == 0)
        {
            if ( hotZoneData == null || forceReload)
            {
                currentZone = ZoneNumber.DEFAULT;
                OpenHotZone();
            }
        }
        else
        {
            for (int i = 0; i < conditionalZones.Length; i++)
            {
                // The incident string reads "Name|State1|State2...", with spaces stripped first,
                // so "Door | Open | Broken" checks whether Door is in state Open, then Broken.
                string[] incidentParams = conditionalZones[i].incident.Replace(" ", string.Empty).Split( '|');
                if (incidentParams.Length > 1)
                {
                    for (int j = 1; j < incidentParams.Length; j++)
                    {
                        if (MAUSL.CheckIncidentState(incidentParams[0], incidentParams[j]))
                        {
                            // Reloads only when the matching zone differs from the loaded one, no
                            // mask is held, or a reload is forced. The return stops at the first
                            // matching state; if no entry matches, the current mask stays.
                            if (currentZone != conditionalZones[i].zone || hotZoneData == null || forceReload )
                            {
                                currentZone = conditionalZones[i].zone;
                                OpenHotZone( false );
                            }
                            return;
                        }
                    }
                }
                else
                    Debug.LogError("[MAUHotZone][RefreshActiveZone] En una de las zonas condicionales la incidencia no tiene estado valido");
            }
        }

    }

    void Update()
    {
    }

    public void Show()
    {
        StartCoroutine(ShowCoroutine());
    }

    IEnumerator ShowCoroutine()
    {
        showDrawingTexture = true;
        // showDrawingTexture is already true, so this waits for the editor-selected file, because
        // OpenCoroutine picks the file name from that flag.
        yield return StartCoroutine(OpenCoroutine(false));
        if (drawingTexture == null)
        {
            // The preview spans the whole reference resolution, so mask coordinates map straight
            // onto texture pixels.
            drawingTexture = new Texture2D((int)MAUResolutionManager.WholeScreenReferenceResolution.x, (int)MAUResolutionManager.WholeScreenReferenceResolution.y, TextureFormat.ARGB32, false);
            drawingTexture.name = "ZonePreview_" + HotZoneFileNameEditor();
            ClearTexture();

            if (hotZoneData != null)
            {
                for (int y = (int)rect.yMin; y < rect.yMax; y++)
                {
                    for (int x = (int)rect.xMin; x < rect.xMax; x++)
                    {
                        if (hotZoneData[x - (int)rect.xMin, y - (int)rect.yMin] > 0)
                        {
                            // Mask rows are raised by BottomSpace here, the reverse of the shift
                            // applied to the mouse in OnCheckHotspotUnderCursor.
                            drawingTexture.SetPixel(x, y + (int)MAUResolutionManager.BottomSpace, Color.white);
                        }
                    }
                }
            }

            // Four lines outline rect; width 1 stamps a radius-1 circle at each step.
            DrawLine(drawingTexture, (int)rect.xMin, (int)rect.yMin + (int)MAUResolutionManager.BottomSpace, (int)rect.xMax, (int)rect.yMin + (int)MAUResolutionManager.BottomSpace, 1, Color.white);
            DrawLine(drawingTexture, (int)rect.xMax, (int)rect.yMin + (int)MAUResolutionManager.BottomSpace, (int)rect.xMax, (int)rect.yMax + (int)MAUResolutionManager.BottomSpace, 1, Color.white);
            DrawLine(drawingTexture, (int)rect.xMax, (int)rect.yMax + (int)MAUResolutionManager.BottomSpace, (int)rect.xMin, (int)rect.yMax + (int)MAUResolutionManager.BottomSpace, 1, Color.white);
            DrawLine(drawingTexture, (int)rect.xMin, (int)rect.yMax + (int)MAUResolutionManager.BottomSpace, (int)rect.xMin, (int)rect.yMin + (int)MAUResolutionManager.BottomSpace, 1, Color.white);

            drawingTexture.Apply();
        }
    }

    /// <summary>
    /// Repaints only the mask pixels, leaving out the rectangle outline that ShowCoroutine adds.
    /// </summary>
    public void ClearBoundingBox()
    {
        if (drawingTexture != null)
        {
            ClearTexture();
            if (hotZoneData != null)
            {
                for (int y = (int)rect.yMin; y < rect.yMax; y++)
                {
                    for (int x = (int)rect.xMin; x < rect.xMax; x++)
                    {

                        if (hotZoneData[x - (int)rect.xMin, y - (int)rect.yMin] > 0)
                            drawingTexture.SetPixel(x, y, Color.white);
                    }
                }
            }
            drawingTexture.Apply();
        }
    }

    public void ClearTexture( bool apply = false )
    {
        if (drawingTexture != null)
        {
            Color[] pix = drawingTexture.GetPixels();
            for (int i = 0; i < pix.Length; i++)
            {
                pix[i] = Color.clear;
            }
            drawingTexture.SetPixels(pix);
            // Callers that keep painting can skip the upload and apply once at the end.
            if( apply )
                drawingTexture.Apply();
        }
    }

    void Clear()
    {
        if (drawingTexture != null)
            DestroyImmediate(drawingTexture);
        drawingTexture = null;
        hotZoneData = null;
        rect = new Rect();
    }

    public void Hide()
    {
        if (drawingTexture != null)
        {
            DestroyImmediate(drawingTexture);
            drawingTexture = null;
        }
        showDrawingTexture = false;
        // The forced reload brings back the runtime file chosen by incidents after the editor file
        // was shown.
        RefreshActiveZone(true);
    }

    public void RestoreTexture()
    {
        // Destroying the texture first makes ShowCoroutine build a new one from freshly loaded
        // data.
        Hide();
        Show();
    }

    void OnGUI()
    {
        if (showDrawingTexture && drawingTexture != null)
        {
            GUI.color = textureColor;
            // The texture is stretched over the full screen and tinted by textureColor. The GUI
            // color is restored afterwards so later GUI draws are untinted.
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), drawingTexture);
            GUI.color = Color.white;
        }
    }

    public void ExportPNG(string path)
    {
        byte[] bytes = drawingTexture.EncodeToPNG();
        File.WriteAllBytes(path, bytes);
    }

    public void ImportPNG(string path)
    {
        StartCoroutine(ImportPNGCoroutine(path));
    }

    IEnumerator ImportPNGCoroutine(string path)
    {
        WWW www = new WWW("file:///" + path);
        yield return www;
        // The loaded image replaces the preview texture's contents, so a preview texture must
        // already exist.
        www.LoadImageIntoTexture(drawingTexture);
    }

    public void SaveHotZone()
    {
        if (drawingTexture != null)
        {
            // The file is built from the texture's alpha channel, so anything painted with
            // non-zero alpha becomes part of the zone.
            MAUHotZoneFile hotZoneFile = CreateZoneFile(drawingTexture, compress);

            // Files live under StreamingAssets/HotZones/<scene file name>/, the same folder
            // OpenCoroutine reads from.
            string path = Application.streamingAssetsPath + "/HotZones/" + Path.GetFileNameWithoutExtension(SceneManager.GetActiveScene().path);
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
            FileStream file = new FileStream(path + "/" + HotZoneFileNameEditor() + ".hotZone", FileMode.Create);
            BinaryFormatter formatter = new BinaryFormatter();

            try
            {
                formatter.Serialize(file, hotZoneFile);
                Debug.Log("[MAUHotZones] Zonas salvadas! (" + path + "/" + HotZoneFileNameEditor() + ".hotZone)");

                // The old mask's counts come off here because the reopen below adds them again.
                if ( hotZoneData != null ) {
                    totalMemory -= hotZoneData.Length;
                    totalZones--;
                }

                // Reopening with showAfterOpen reads the saved file back and rebuilds the preview
                // from it.
                OpenHotZone(true);
            }
            catch (SerializationException e)
            {
                Debug.LogError("Error al guardar el fichero de zonas: " + e.Message);
                throw;
            }
            finally
            {
                file.Close();
            }
        }
    }

    bool opening;
    public void OpenHotZone( bool showAfterOpen = false )
    {
        StartCoroutine( OpenCoroutine(showAfterOpen) );
    }

    IEnumerator OpenCoroutine( bool showAfterOpen )
    {
        // Set before the first yield, so a refresh arriving during the download returns early
        // instead of starting a second load.
        opening = true;
        // While the preview is shown, the editor-selected file is read; otherwise the one chosen
        // by incidents.
        WWW zoneData = new WWW("file://" + Application.streamingAssetsPath + "/HotZones/" + Path.GetFileNameWithoutExtension(SceneManager.GetActiveScene().path) + "/" + ( !showDrawingTexture ? HotZoneFileName() : HotZoneFileNameEditor() ) + ".hotZone");
        yield return zoneData;

        if (!string.IsNullOrEmpty(zoneData.error))
        {
            Debug.LogError("[MAUHotZone] No se ha encontrado el fichero de zona de " + (!showDrawingTexture ? HotZoneFileName() : HotZoneFileNameEditor()) + ". Crea la zona o deshabilita el componente para evitar este error");

            // Only the editing path wipes its mask when the file is missing; at runtime the
            // previous mask stays.
            if (showDrawingTexture)
                Clear();
        }
        else
        {
            MemoryStream memoryStream = new MemoryStream(zoneData.bytes);
            try
            {
                BinaryFormatter formatter = new BinaryFormatter();
                MAUHotZoneFile hotZoneFile = (MAUHotZoneFile)formatter.Deserialize(memoryStream);
                priority = hotZoneFile.priority;
                compress = hotZoneFile.compresed;
                // color holds red, green, blue and alpha in that order, as CreateZoneFile writes
                // it.
                textureColor = new Color(hotZoneFile.color[0], hotZoneFile.color[1], hotZoneFile.color[2], hotZoneFile.color[3]);
                rect = new Rect();
                // The rect array order is xMin, xMax, yMin, yMax.
                rect.xMin = hotZoneFile.rect[0];
                rect.xMax = hotZoneFile.rect[1];
                rect.yMin = hotZoneFile.rect[2];
                rect.yMax = hotZoneFile.rect[3];

                if (!hotZoneFile.compresed)
                {
                    hotZoneData = hotZoneFile.rawData;
                }
                else
                {
                    Decompress(hotZoneFile.compressedData);
                }
                if (showAfterOpen )
                    RestoreTexture();

                totalZones++;
                totalMemory += hotZoneData.Length;

            }
            catch (SerializationException e)
            {
                Debug.Log("[MAUHotZone] Error al deserializar la Zona " + (!showDrawingTexture ? HotZoneFileName() : HotZoneFileNameEditor()) + ": " + e.Message);
                throw;
            }
            finally
            {
                memoryStream.Close();
                opening = false;
            }
        }
    }

    /// <summary>
    /// Runs fill the mask row by row: x advances across rect.width, then wraps to the next y. With
    /// width 3, runs (4, 0) and (2, 255) give row 0 as 0,0,0 and row 1 as 0,255,255.
    /// </summary>
    void Decompress( MAUHotZoneFile.CompData[] compressedData)
    {
        int x = 0;
        int y = 0;
        // Width and height come from rect, which CreateZoneFile stores as maxX - minX and maxY -
        // minY.
        hotZoneData = new byte[(int)rect.width, (int)rect.height];

        foreach ( MAUHotZoneFile.CompData data in compressedData)
        {
            for ( int i = 0; i < data.count; i++ )
            {
                if (x == rect.width)
                {
                    x = 0;
                    y++;
                }
                hotZoneData[x, y] = data.value;
                x++;
            }
        }

    }

    /// <summary>
    /// A first pass over every pixel finds the bounding box of pixels whose alpha is above zero.
    /// The second pass stores alpha bytes inside that box, either raw or as run-length data.
    /// </summary>
    MAUHotZoneFile CreateZoneFile(Texture2D tex, bool compress)
    {
        MAUHotZoneFile zoneFile = new MAUHotZoneFile();
        zoneFile.priority = priority;
        zoneFile.color = new float[] { textureColor.r, textureColor.g, textureColor.b, textureColor.a };
        zoneFile.compresed = compress;
        int width = tex.width;
        int height = tex.height;
        Color col;

        int minX = int.MaxValue;
        int maxX = int.MinValue;
        int minY = int.MaxValue;
        int maxY = int.MinValue;

        for (int y = 0; y < height; y++)
        {
            for (int x = 0; x < width; x++)
            {
                col = tex.GetPixel(x, y);
                if (col.a > 0)
                {
                    if (x < minX)
                        minX = x;
                    if (x > maxX)
                        maxX = x;

                    if (y < minY)
                        minY = y;
                    if (y > maxY)
                        maxY = y;
                }
            }
        }
        zoneFile.rect = new int[] { minX, maxX, minY, maxY };

        if (!compress)
        {
            zoneFile.rawData = new byte[maxX-minX, maxY-minY];
            for (int y = minY; y < maxY; y++)
            {
                for (int x = minX; x < maxX; x++)
                {
                    col = tex.GetPixel(x, y);
                    // Alpha becomes a byte by scaling and truncating: 0.5 gives 127, and 1 gives
                    // 255.
                    zoneFile.rawData[x-minX , y-minY ] = (byte)(col.a*255);
                }
            }
        }
        else
        {
            // Run-length encoding in the same row-by-row order Decompress reads; a row of alphas
            // 0,0,1,1,1 yields runs (2, 0) and (3, 255).
            List<MAUHotZoneFile.CompData> compressedData = new List<MAUHotZoneFile.CompData>();
            col = tex.GetPixel(minX, minY);
            float currentAlpha = col.a;
            int count = 0;
            for (int y = minY; y < maxY; y++)
            {
                for (int x = minX; x < maxX; x++)
                {
                    col = tex.GetPixel(x, y);
                    if (col.a == currentAlpha)
                    {
                        count++;
                    }
                    else
                    {
                        MAUHotZoneFile.CompData data = new MAUHotZoneFile.CompData();
                        data.count = count;
                        data.value = (byte)(currentAlpha*255);
                        compressedData.Add(data);
                        // The pixel that broke the run opens the next one, hence a count of 1.
                        count = 1;
                        currentAlpha = col.a;
                    }
                }
            }
            // The last run is written after the loops because no later change of alpha would flush
            // it.
            if (count > 0)
            {
                MAUHotZoneFile.CompData lastData = new MAUHotZoneFile.CompData();
                lastData.count = count;
                lastData.value = (byte)(currentAlpha*255);
                compressedData.Add(lastData);
            }
            zoneFile.compressedData = compressedData.ToArray();
        }
        return zoneFile;
    }

    /// <summary>
    /// Runtime file name, taken from the zone chosen by incidents.
    /// </summary>
    string HotZoneFileName()
    {
        if (currentZone == ZoneNumber.DEFAULT)
            return name;
        return name + "_" + (int)currentZone;
    }

    /// <summary>
    /// Editor file name, taken from the zone picked in the inspector.
    /// </summary>
    string HotZoneFileNameEditor()
    {
        if (selectedZone == 0)
            return name;
        return name + "_" + selectedZone;
    }

    /// <summary>
    /// Bresenham-style line with doubled deltas: it steps along the longer axis and moves one pixel
    /// on the shorter axis whenever the error term is non-negative.
    /// </summary>
    private void DrawLine(Texture2D tex, int x0, int y0, int x1, int y1, Color col)
    {
        int dy = (int)(y1 - y0);
        int dx = (int)(x1 - x0);
        int stepx, stepy;

        if (dy < 0) { dy = -dy; stepy = -1; }
        else { stepy = 1; }
        if (dx < 0) { dx = -dx; stepx = -1; }
        else { stepx = 1; }
        dy <<= 1;
        dx <<= 1;

        float fraction = 0;

        tex.SetPixel(x0, y0, col);
        if (dx > dy)
        {
            fraction = dy - (dx >> 1);
            while (Mathf.Abs(x0 - x1) > 1)
            {
                if (fraction >= 0)
                {
                    y0 += stepy;
                    fraction -= dx;
                }
                x0 += stepx;
                fraction += dy;
                tex.SetPixel(x0, y0, col);
            }
        }
        else
        {
            fraction = dx - (dy >> 1);
            while (Mathf.Abs(y0 - y1) > 1)
            {
                if (fraction >= 0)
                {
                    x0 += stepx;
                    fraction -= dy;
                }
                y0 += stepy;
                fraction += dx;
                tex.SetPixel(x0, y0, col);
            }
        }
    }

    /// <summary>
    /// Same walk as the one-pixel version, but stamps a filled circle of radius width at each step.
    /// </summary>
    private void DrawLine( Texture2D tex, int x0, int y0, int x1, int y1, int width, Color col)
    {
        int dy = (int)(y1 - y0);
        int dx = (int)(x1 - x0);
        int stepx, stepy;

        if (dy < 0) { dy = -dy; stepy = -1; }
        else { stepy = 1; }
        if (dx < 0) { dx = -dx; stepx = -1; }
        else { stepx = 1; }
        dy <<= 1;
        dx <<= 1;

        float fraction = 0;

        DrawCircle(tex, (int)x0, (int)y0, width, col);
        if (dx > dy )
        {
            fraction = dy - (dx >> 1);
            while (Mathf.Abs(x0 - x1) > 1)
            {
                if (fraction >= 0)
                {
                    y0 += stepy;
                    fraction -= dx;
                }
                x0 += stepx;
                fraction += dy;
                DrawCircle(tex, (int)x0, (int)y0, width, col);
            }
        }
        else
        {
            fraction = dx - (dy >> 1);
            while (Mathf.Abs(y0 - y1) > 1)
            {
                if (fraction >= 0)
                {
                    x0 += stepx;
                    fraction -= dy;
                }
                y0 += stepy;
                fraction += dx;
                DrawCircle(tex, (int)x0, (int)y0, width, col);
            }
        }
    }

    /// <summary>
    /// For each offset y up to r, it finds the half-chord ceil(sqrt(r² - y²)) and sets four
    /// mirrored pixels; the loop's y offsets x coordinates and its x offsets y. With r = 1 this
    /// stamps a five-pixel plus around the centre.
    /// </summary>
    void DrawCircle( Texture2D tex, int cx, int cy, int r, Color col )
    {
        for (int y = 0; y <= r; y++)
        {
            //use 2 sets of x and y for pixel perfect radius
            int xval = (int)Mathf.Ceil(Mathf.Sqrt(r * r - y * y));
            for (int x = 0; x <= xval; x++)
            {
                 int nx1 = cx + y;
                 int nx2 = cx - y;
                 int ny1 = cy + x;
                 int ny2 = cy - x;
                 tex.SetPixel(nx1, ny1, col);
                 tex.SetPixel(nx2, ny1, col);
                 tex.SetPixel(nx1, ny2, col);
                 tex.SetPixel(nx2, ny2, col);
            }
        }
    }
}

/// <summary>
/// Serialized form of one zone; rawData or compressedData is filled, as compresed says.
/// </summary>
[System.Serializable]
public class MAUHotZoneFile
{
    public int priority;
    public float[] color;
    public int[] rect;
    public bool compresed;
    public byte[,] rawData;
    public CompData[] compressedData;

    [System.Serializable]
    public class CompData
    {
        /// <summary>
        /// Number of consecutive pixels, in row-by-row order, that share value.
        /// </summary>
        public int count;
        public byte value;
    }
}

[System.Serializable]
public class ConditionalHotZone
{
    /// <summary>
    /// Condition in the "Name|State1|State2" form that RefreshActiveZone parses.
    /// </summary>
    public string incident;
    public MAUHotZone.ZoneNumber zone;
}
