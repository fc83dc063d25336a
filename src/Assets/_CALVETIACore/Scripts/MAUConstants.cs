// Constantes del motor; las medidas en píxeles son de la resolución de referencia (1920x1080)
public static class MAUConstants
{
    public const int REFERENCE_RESOLUTION_WIDTH = 1920;
    public const int REFERENCE_RESOLUTION_HEIGHT = 1080;

    // En 4:3 el inventario y la interfaz usan sus variantes _4_3
    public const bool SPECIAL_BEHAVIOUR_4_3 = true;

    public const float VIEWPORTS_VERTICAL_OFFSET_16_9 = 0f;
    public const float VIEWPORTS_VERTICAL_OFFSET_16_10 = 60f;

    // Globos de diálogo
    public const float DIALOG_EDGE_MINIMUM_DISTANCE = 20f;
    public const float DIALOG_OVERLAP_HORIZONTAL_PERCENTAGE = 0.25f;
    public const float DIALOG_OVERLAP_VERTICAL_UP = 40f;
    public const float DIALOG_OVERLAP_VERTICAL_DOWN = 40f;

    // Conversaciones
    public const int CONVERSATION_MAX_OPTIONS = 8;
    public const float HORIZONTAL_INCREMENT_FOR_CONVERSATION_OPTIONS_POSITION = 100f;

    // Ventana de objetos a usar junto al viewport
    public const float ITEMTOUSEWITH_NOT_OVERLAP_SIZE = 260f;
    public const float ITEMTOUSEWITH_WINDOW_MOVE_SIZE = 140f;
    public const float ITEMTOUSEWITH_VERTICAL_DISTANCE_TO_CENTER = 130f;

    // Viewports 3D
    public const float ANGLE_TO_ENABLE_HOTSPOT_BY_CAMERA = 15f;
    public const float PHYSICS_CHECK_HOTSPOT_OBSTACLES_RAY_DISTANCE = 100f;

    // Segundos en negro tras cargar un nivel
    public const float TIME_BEFORE_RENDER = 0.2f;

    // Carpeta de las voces en Resources: voiceFolder/<idioma>/<personaje>/<clave>
    public const string voiceFolder = "Voice";
}
