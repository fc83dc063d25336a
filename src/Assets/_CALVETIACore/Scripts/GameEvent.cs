// Eventos que se envían con MAUMessaging
public enum GameEvent
{
    // Mundo, escenas y partidas
    MAUWorldInitialized,
    /// <summary>
    /// Members get implicit values counting from zero in declaration order, so inserting or moving
    /// one renumbers every later member; MAUMessaging keys its listener lists by these values.
    /// </summary>
    LevelFullyLoaded,
    SceneSettingsApplied,
    ScriptLoadedOrUpdated,
    ResolutionChange,
    AntialiasingType,
    /// <summary>
    /// MAULanguageManager sends this with no parameters, and only when CurrentLanguage changes to a
    /// different code, so listeners read the new code back from the manager.
    /// </summary>
    ChangeLanguage,
    FullscreenCinematicModeChange,
    LoadingGame,
    LoadedGame,
    SavingGame,
    SavedGame,
    CollectItem,

    // Entrada
    Click,
    DoubleClick,
    BeginDrag,
    EndDrag,
    InputModeChange,
    GamepadButtonPressed,
    GamepadButtonReleased,
    GamepadPluggedIn,
    GamepadUnplugged,
    LockInputChange,
    UnlockInputChange,
    LockInputSemaphoreIncrement,
    LockInputSemaphoreDecrement,
    CursorSemaphoreIncrement,
    CursorSemaphoreDecrement,
    /// <summary>
    /// MAUCameraControl sends this with a null parameter array, then reads
    /// MAUHotspotManager.Instance.CurrentHotspotUnderCursor and clears it; if no listener set it,
    /// MAUCameraControl falls back to its own box test.
    /// </summary>
    CheckHotspotUnderCursor,
    UIFocusChange,
    ActiveGamepadHotspotUI,

    // Incidencias y jugadores
    IncidentChanged,
    IncidentRegistered,
    IncidentsAdjusted,
    ProgressIncidentChanged,
    ChangePlayer,

    // Inventario
    ShowInventory,
    InventoryOpened,
    InventoryClosed,
    InventoryStatusChange,
    InventoryItemStatusChange,
    InventoryAnimationBegin,
    InventoryAnimationEnd,
    InventoryItemsAnimationEnds,
    HighlightInventoryItem,
    ClearInventory,
    ScrollItemsVisibleStateChange,
    TakingObject,
    TakingObjectAnimationBegin,
    TakingObjectAnimationEnd,
    ItemsToUseWithWindowsOpenAnimationBegin,
    ItemsToUseWithWindowsOpenAnimationEnd,
    ItemsToUseWithWindowsCloseAnimationBegin,
    ItemsToUseWithWindowsCloseAnimationEnd,
    ItemsToUseWithWindowsClosed,
    InfoItemVideoEnds,

    // Interfaz
    ShowUIButtons,
    RadialVeilEnabled,
    HotspotOnOpen,
    HotspotUIStateChange,
    HotspotUIRemoved,
    ShowExitThumb,
    HideExitThumb,
    ShowSmallExitThumb,

    // Viewports
    ViewportOpenAnimationBegin,
    ViewportOpenAnimationEnds,
    ViewportCloseAnimationBegin,
    ViewportCloseAnimationEnds,
    LockViewportInput,
    UnlockViewportInput,
    ConversationViewportsClosed,

    // Diálogos y conversaciones
    DialogStarts,
    DialogShowed,
    DialogEnds,
    DialogSkipped,
    PlayDialogRow,
    NewPhoneme,
    NewExpression,
    ConversationLoaded,
    ShowConversationOptions,
    ChooseConversationOptionBeforePlayDialog,

    // Vídeos
    VideoStateChange,
    VideoPlayerStartPlaying,
    VideoSkipped,
    UserPauseResumeVideo,

    // Sonido
    StartSound,
    FadeSound,
    PanSound,
    SuspendMusic,
    RestoreMusic,
    SuspendAmbienceMusicDuring
}
