using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Clase que se encarga de hacer los efectos a los botones en la barra del inventario.
/// </summary>
public class MAUPlayerButton : MonoBehaviour {

    /// <summary>
    /// Referencia a la imagen del boton.
    /// </summary>
    private Image playerImage;

    /// <summary>
    /// Interpolación de salida de las animaciones del boton.
    /// </summary>    
    public MAUEasingType highlightAniEaseOut;

    /// <summary>
    /// Interpolación de entrada de las animaciones del boton.
    /// </summary>    
    public MAUEasingType highlightAniEaseIn;

    /// <summary>
    /// Animador del tamaño a usar por el boton.
    /// </summary>
    private MAUAnimatedVector2 itemSizeAnimator;

    /// <summary>
    /// Animador de la posición del boton.
    /// </summary>
    private MAUAnimatedVector2 itemPositionAnimator;

    /// <summary>
    /// Indica si el boton esta seleccionado o no.
    /// </summary>
    public bool Selected;

    /// <summary>
    /// Indica si el boton esta encima o no con el ratón.
    /// </summary>
    public bool Focused;


    /// <summary>
    /// Indica el id del jugador, 1 o 2.
    /// </summary>
    public int playerId = 1;

    /// <summary>
    /// Indica el tamaño normal cuando esta seleccionado.
    /// </summary>
    public Vector2 normalSizeSelected = new Vector2(168.0f, 177.0f);

    /// <summary>
    /// Indica el tamaño grande cuando esta seleccionado.
    /// </summary>
    public Vector2 bigSizeSelected = new Vector2(212.0f, 223.0f);

    /// <summary>
    /// Indica el tamaño pequeño cuando esta seleccionado.
    /// </summary>
    public Vector2 smallSizeSelected = new Vector2(118.0f, 124.0f);

    /// <summary>
    /// Indica el tamaño normal cuando no esta seleccionado.
    /// </summary>
    public Vector2 normalSizeUnselected = new Vector2(96.0f, 101.0f);

    /// <summary>
    /// Indica el tamaño grande cuando no esta seleccionado.
    /// </summary>
    public Vector2 bigSizeUnselected = new Vector2(128.0f, 134.0f);

    /// <summary>
    /// Indica el tamaño pequeño cuando no esta seleccionado.
    /// </summary>
    public Vector2 smallSizeUnselected = new Vector2(72.0f, 76.0f);

    /// <summary>
    /// Tiempo de las animaciones de salida del boton.
    /// </summary>
    public float highlightAniTimeOut = 0.15f;

    /// <summary>
    /// Tiempo de las animaciones de entrada del boton.
    /// </summary>
    public float highlightAniTimeIn = 0.15f;

    /// <summary>
    /// Indica si hay una animacion de swap en curso.
    /// </summary>
    private bool swapAnimationRunning = false;

    /// <summary>
    /// Indica si hay una animacion de aumento de tamaño en curso.
    /// </summary>
    private bool growAnimationRunning = false;

    /// <summary>
    /// Interpolación que hace el botón hasta llegar al centro.
    /// </summary>    
    public MAUEasingType growToCenterEase = MAUEasingType.SineEaseInOut;

    /// <summary>
    /// Indica el centro del botón.
    /// </summary>
    [HideInInspector]
    public Vector3 Center;

    /// <summary>
    /// Radio del círculo entero del botón.
    /// </summary>
    [HideInInspector]
    public float Radius;

    /// <summary>
    /// Indica si el botón esta bloqueado visualmente (oculto) o no.
    /// </summary>
    private bool visualStatusLocked = false;


    #region Properties

    // Indica si se esta ejecutando o no la animacion de swap.
    public bool SwapAnimationRunning {
        get { return swapAnimationRunning; }
    }

    // Indica si se esta ejecutando o no la animación que aumenta el tamaño y lleva el boton al centro de la pantalla.
    public bool GrowAnimationRunning {
        get { return growAnimationRunning; }
    }

    // Indica si hay alguna animacion proveniente de este script en ejecución.
    public bool AnimationsRunning {
        get { return swapAnimationRunning || growAnimationRunning; }
    }

    #endregion Properties


    #region Unity_methods

    /// <summary>
    /// Start es llamado cuando el componente es iniciado.
    /// </summary>
    void Start() {
        playerImage = GetComponent<Image>();

        MAUMessaging.AddListener(GameEvent.HighlightInventoryItem, OnHighlightInventoryItem, false);
    }

    /// <summary>
    /// Destrucción de un objeto de la escena
    /// </summary>
    void OnDestroy() {
        MAUMessaging.RemoveListener(GameEvent.HighlightInventoryItem, OnHighlightInventoryItem);
    }

    /// <summary>
    /// Estaremos siempre en Update, y analizaremos si tenemos que aplicar alguna animacion
    /// </summary>
    void Update() {
        // Aplica la animacion del tamaño.
        if (itemSizeAnimator != null) {
            if (!itemSizeAnimator.IsDone) {
                // Cambia el tamaño.
                playerImage.rectTransform.SetSize(itemSizeAnimator.Value);

                // Si lo que se esta haciendo es destacar el boton seleccionado cuando hace el swap, pero cuando acaba de hacer la animación el raton sigue encima, la siguiente animacion es el hacerlo más grande. (Esto solo ocurre si lo que se ha hecho es pinchar no si el swap se ha llegado desde el efecto pasar el ratón por encima).
                if (Focused && Selected && itemSizeAnimator.EndValue != bigSizeSelected && MAUWorld.Instance.InputMode == MAUInputMode.Mouse) {
                    itemSizeAnimator = new MAUAnimatedVector2(playerImage.rectTransform.GetSize(), bigSizeSelected, highlightAniTimeIn, highlightAniEaseIn);
                }
            }
            else {
                itemSizeAnimator = null;
            }
        }

        // Aplica la animacion de posición.
        if (itemPositionAnimator != null && !itemPositionAnimator.IsDone) {
            playerImage.rectTransform.anchoredPosition = itemPositionAnimator.Value;
        }
    }

    #endregion Unity_methods


    #region PointerEvents

    /// <summary>
    /// Cuando el raton entra encima del boton
    /// </summary>
    public void OnPointerEnter() {
        if (MAUDialogManager.Instance.IsWorking) {
            return;
        }

        if (MAUInventoryManager.Instance.IsDragging) {
            return;
        }

        Focused = true;
        MAUMessaging.Send(GameEvent.UIFocusChange, this.gameObject);
        MAUMessaging.Send(GameEvent.HighlightInventoryItem, this);
        this.ShowA();
    }

    /// <summary>
    /// Aplica la animacion de swap to nothing.
    /// </summary>
    /// <returns></returns>
    IEnumerator SwapAnimation() {

        swapAnimationRunning = true;

        // La primera mitad de la animacion
        Vector2 currentSize = playerImage.rectTransform.GetSize();
        if (Selected) {
            itemSizeAnimator = new MAUAnimatedVector2(currentSize, new Vector2(144.0f, 151.0f), 0.15f, highlightAniEaseIn);
            itemPositionAnimator = new MAUAnimatedVector2(playerImage.rectTransform.anchoredPosition, new Vector2(-24.0f, 28.0f), 0.15f) { EasingType = highlightAniEaseIn };
        }
        else {
            itemSizeAnimator = new MAUAnimatedVector2(currentSize, new Vector2(86.0f, 90.0f), 0.15f, highlightAniEaseIn);
            itemPositionAnimator = new MAUAnimatedVector2(playerImage.rectTransform.anchoredPosition, new Vector2(53.0f, -57.0f), 0.15f) { EasingType = highlightAniEaseIn };
        }

        yield return new WaitForSeconds(0.15f);

        currentSize = playerImage.rectTransform.GetSize();

        // Segunda mitad de la animacion.
        if (Selected) {
            if (MAUWorld.Instance.InputMode == MAUInputMode.Touch) {
                itemSizeAnimator = new MAUAnimatedVector2(currentSize, normalSizeSelected, 0.15f, highlightAniEaseOut);
            }
            else {
                itemSizeAnimator = new MAUAnimatedVector2(currentSize, Focused ? bigSizeSelected : normalSizeSelected, 0.15f, highlightAniEaseOut);
            }
            itemPositionAnimator = new MAUAnimatedVector2(playerImage.rectTransform.anchoredPosition, new Vector2(-12.0f, 8.0f), 0.15f) { EasingType = highlightAniEaseOut };
        }
        else {
            if (Focused) {
                this.transform.SetAsLastSibling();
            }
            else {
                this.transform.SetAsFirstSibling();
            }
            itemSizeAnimator = new MAUAnimatedVector2(currentSize, Focused ? bigSizeUnselected : normalSizeUnselected, 0.15f, highlightAniEaseOut);
            itemPositionAnimator = new MAUAnimatedVector2(playerImage.rectTransform.anchoredPosition, new Vector2(44.0f, -36.0f), 0.15f) { EasingType = highlightAniEaseOut };
        }

        swapAnimationRunning = false;
    }

    /// <summary>
    /// Vemos si podemos lanzar la animacion de swap
    /// </summary>
    public void LaunchSwapAnimation() {
        if (growAnimationRunning) {
            return;
        }

        StartCoroutine(SwapAnimation());
    }

    /// <summary>
    /// Cuando el raton deja de estar encima del boton 
    /// </summary>
    public void OnPointerExit() {
        if (MAUInventoryManager.Instance.IsDragging) {
            return;
        }

        Focused = false;
        MAUMessaging.Send(GameEvent.UIFocusChange, null);
        MAUMessaging.Send(GameEvent.HighlightInventoryItem, null);
        this.HideA();
    }

    /// <summary>
    /// Funcion que escucha el evento HighlightInventoryItem para localizar cuando estamos seleccionando otro item del inventario por encima
    /// </summary>
    /// <param name="gameEvent">Evento que llega</param>
    /// <param name="param">Objeto del input seleccionado o null</param>
    /// <returns></returns>
    private bool OnHighlightInventoryItem(GameEvent gameEvent, object[] param) {
        // Si el boton esta bloqueado.
        if (visualStatusLocked) {
            return false;
        }

        // Si estamos mostrando un personaje a la vez.
        if (MAUInventoryManager.Instance.playerButtonsMode == PlayerButtonsMode.Single) {
            // Aplicamos la animación correspondiente.
            SinglePlayerHighlightAnimation(param);
        }
        // Si estamos mostrando dos personajes podriamos aplicar las de swap.
        else if(!swapAnimationRunning) {
            // Aplicamos la animación correspondiente
            DoublePlayerHighlightAnimation(param);
        }
        return false;
    }

    /// <summary>
    /// Animación que se va a realizar en el caso que solo haya un personaje en pantalla.
    /// </summary>
    /// <param name="param"></param>
    private void SinglePlayerHighlightAnimation(object[] param) {
        // El itemSizeAnimator con el que le llegue.
        if (Selected) {
            Vector2 previousSize = playerImage.rectTransform.GetSize();
            Vector2 targetSize = previousSize;
            if (param == null) {
                targetSize = normalSizeSelected;
            }
            else {
                Object paramObj = (Object)param[0];
                if ((paramObj is MAUPlayerButton) && paramObj != this) {
                    targetSize = normalSizeSelected;
                }
                else {
                    targetSize = paramObj == this ? bigSizeSelected : smallSizeSelected;
                }
            }

            itemSizeAnimator = new MAUAnimatedVector2(previousSize,
                                                      targetSize,
                                                      previousSize.x > targetSize.x ? highlightAniTimeOut : highlightAniTimeIn,
                                                      previousSize.x > targetSize.x ? highlightAniEaseOut : highlightAniEaseIn);
        }
    }

    /// <summary>
    /// Animación que se va a realizar en el caso que hayan personajes dobles en el inventario.
    /// </summary>
    /// <param name="param"></param>
    private void DoublePlayerHighlightAnimation(object[] param) {
        if (growAnimationRunning) {
            return;
        }

        Vector2 previousSize = playerImage.rectTransform.GetSize();
        Vector2 targetSize = previousSize;
        Vector2 previousPosition = playerImage.rectTransform.anchoredPosition;
        Vector2 targetPosition = previousPosition;
        if (param == null) {
            targetSize = Selected ? normalSizeSelected : normalSizeUnselected;
            targetPosition = Selected ? new Vector2(-12.0f, 8.0f) : new Vector2(44.0f, -36.0f);
        }
        else {
            Object paramObj = (Object)param[0];
            if ((paramObj is MAUPlayerButton) && paramObj != this) {
                targetSize = Selected ? normalSizeSelected : normalSizeUnselected;
                targetPosition = Selected ? new Vector2(-12.0f, 8.0f) : new Vector2(44.0f, -36.0f);
            }
            else {
                if (paramObj == this) {
                    targetSize = !Selected ? normalSizeUnselected : bigSizeSelected;
                    targetPosition = Selected ? new Vector2(-12.0f, 8.0f) : new Vector2(44.0f, -36.0f);
                }
                else {
                    targetSize = !Selected ? smallSizeUnselected : smallSizeSelected;
                    targetPosition = Selected ? new Vector2(0.0f, 8.0f) : new Vector2(24.0f, -20.0f);
                }
            }
        }

        itemSizeAnimator = new MAUAnimatedVector2(previousSize,
                                                  targetSize,
                                                  previousSize.x > targetSize.x ? highlightAniTimeOut : highlightAniTimeIn,
                                                  previousSize.x > targetSize.x ? highlightAniEaseOut : highlightAniEaseIn);
        itemPositionAnimator = new MAUAnimatedVector2(previousPosition,
                                                      targetPosition,
                                                      previousSize.x > targetSize.x ? highlightAniTimeOut : highlightAniTimeIn) {
            EasingType = (previousSize.x > targetSize.x ? highlightAniEaseOut : highlightAniEaseIn)
        };
    }

    /// <summary>
    /// Establece el modo de visualización del boton (uno o dos personajes).
    /// </summary>
    public void SetButtonMode(PlayerButtonsMode mode, bool animate = true) {
        if (visualStatusLocked) {
            return;
        }

        Vector2 previousSize = playerImage != null ? playerImage.rectTransform.GetSize() : Vector2.zero;
        Vector2 targetSize = previousSize;
        Vector2 previousPosition = playerImage != null ? playerImage.rectTransform.anchoredPosition : Vector2.zero;
        Vector2 targetPosition = previousPosition;

        // SINGLE
        if (mode == PlayerButtonsMode.Single) {
            if (Selected) {
                targetSize = Focused ? bigSizeSelected : normalSizeSelected;
                targetPosition = Vector2.zero;
            }
            // Unselected
            else {
                targetSize = Vector2.zero;
                targetPosition = Vector2.zero;
            }
        }
        // DOUBLE
        else if (mode == PlayerButtonsMode.Double) {
            if (Selected) {
                targetSize = Focused ? bigSizeSelected : normalSizeSelected;
                targetPosition = new Vector2(-12.0f, 8.0f);

                this.transform.SetAsLastSibling();
            }
            else {
                targetSize = normalSizeUnselected;
                targetPosition = new Vector2(44.0f, -36.0f);
            }
        }

        if (animate) {
            itemSizeAnimator = new MAUAnimatedVector2(previousSize,
                                                      targetSize,
                                                      previousSize.x > targetSize.x ? highlightAniTimeOut : highlightAniTimeIn,
                                                      previousSize.x > targetSize.x ? highlightAniEaseOut : highlightAniEaseIn);
            itemPositionAnimator = new MAUAnimatedVector2(previousPosition,
                                                          targetPosition,
                                                          previousSize.x > targetSize.x ? highlightAniTimeOut : highlightAniTimeIn) {
                EasingType = (previousSize.x > targetSize.x ? highlightAniEaseOut : highlightAniEaseIn)
            };
        }
        else {
            playerImage.rectTransform.SetSize(targetSize);
            playerImage.rectTransform.anchoredPosition = targetPosition;
        }
    }

    /// <summary>
    /// Establece el modo del boton tras esperar el retraso indicado.
    /// </summary>
    /// <param name="mode"></param>
    /// <param name="delay"></param>
    /// <returns></returns>
    public IEnumerator SetButtonModeDelayed(PlayerButtonsMode mode, float delay) {
        yield return new WaitForSeconds(delay);

        this.SetButtonMode(mode, true);
    }

    /// <summary>
    /// Hace mostrar u ocultar el boton.
    /// </summary>
    /// <param name="show"></param>
    public void Show(bool show) {
        visualStatusLocked = !show;

        if (show) {
            StartCoroutine(this.SetButtonModeDelayed(MAUInventoryManager.Instance.playerButtonsMode, MAUInventoryManager.Instance.State == UIElementState.Hidding ? MAUInventoryManager.Instance.animationInventoryHideTime : 0.0f));
        }
        else {
            float previousSize = playerImage.rectTransform.GetWidth();
            float targetSize = 0.0f;
            Vector2 previousPosition = playerImage.rectTransform.anchoredPosition;
            Vector2 targetPosition = Vector2.zero;
            itemPositionAnimator = new MAUAnimatedVector2(previousPosition,
                                                          targetPosition,
                                                          previousSize > targetSize ? highlightAniTimeIn : highlightAniTimeOut) {
                EasingType = (previousSize > targetSize ? highlightAniEaseIn : highlightAniEaseOut)
            };
        }
    }

    #endregion PointerEvents


    #region GrowAnimationPart

    /// <summary>
    /// Esta función publica, es para llamarla desde la animación del cambio de personaje.
    /// </summary>
    public void OnChangeGrowAnimation() {
        StartCoroutine(this.OnChangeGrowAnimationCoroutine());
    }

    /// <summary>
    /// Animación que aumenta el tamaño y lleva el boton al centro cuando se produce el cambio de personaje.
    /// </summary>
    /// <returns></returns>
    public IEnumerator OnChangeGrowAnimationCoroutine() {
        growAnimationRunning = true;

        bool IsThisButtonFocused = Focused;

        // First animation, en 0.15s
        this.HideA();

        if (MAUResolutionManager.aspectRatio == AspectRatio._4_3 && MAUConstants.SPECIAL_BEHAVIOUR_4_3) {
            MAUWorld.Instance.ShowVeil(0.3f);
        }

        Vector2 currentSize = playerImage != null ? playerImage.rectTransform.GetSize() : Vector2.zero;
        Vector2 currentPosition = playerImage != null ? playerImage.rectTransform.anchoredPosition : Vector2.zero;
        Vector2 targetSize = bigSizeSelected;
        Vector2 targetPosition = Vector2.zero;
        float aniTime = 0.15f;

        if (IsThisButtonFocused) {
            itemSizeAnimator = new MAUAnimatedVector2(currentSize, targetSize, aniTime, highlightAniEaseIn);
            itemPositionAnimator = new MAUAnimatedVector2(currentPosition, targetPosition, aniTime) { EasingType = highlightAniEaseIn };
        }
        else {
            itemSizeAnimator = new MAUAnimatedVector2(currentSize, Vector2.zero, aniTime, highlightAniEaseOut);
            itemPositionAnimator = new MAUAnimatedVector2(currentPosition, Vector2.zero, aniTime) { EasingType = highlightAniEaseOut };
        }

        yield return new WaitForSeconds(aniTime);

        // Second animation, en 0.30s
        currentSize = targetSize;
        currentPosition = targetPosition;
        targetSize = new Vector2(270.0f, 284.0f);
        RectTransform container = this.transform.parent.GetComponent<RectTransform>();
        targetPosition = new Vector2(MAUConstants.REFERENCE_RESOLUTION_WIDTH * 0.5f - container.GetWidth() * 0.5f - container.anchoredPosition.x, MAUResolutionManager.WholeScreenReferenceResolution.y * 0.65f);
        aniTime = 0.30f;

        if (IsThisButtonFocused) {
            itemSizeAnimator = new MAUAnimatedVector2(currentSize, targetSize, aniTime, highlightAniEaseIn);
            itemPositionAnimator = new MAUAnimatedVector2(currentPosition, targetPosition, aniTime) { EasingType = growToCenterEase };
        }

        // Esperamos al final de la animacion, que coincide con la aparición del personaje en escena.
        yield return new WaitForSeconds(aniTime);

        growAnimationRunning = false;

        // En caso de que el ratón este por encima del boton, se dice que va a hablar, se pone la respuesta, y se avisa para que vuelva a cambiar de personaje.
        // Se produce este retraso, por que la ventana de las respuestas, aparece en medio de las dos animaciones, dandonos tiempo a poder poner la respuesta.
        if (IsThisButtonFocused) {
            MAUMessaging.Send(GameEvent.LockInputSemaphoreDecrement, null);

            string phrase = this.playerId == 1 ? "I90_ChangePlayer_2" : "I90_ChangePlayer_1";

            if (MAUWorld.Instance.Script.GeneralStringsDictionary.ContainsKey(phrase)) {
                MAUDialogManager.Instance.PlayGeneralRow(MAUWorld.Instance.Script.GeneralStringsDictionary[phrase]);

                MAUMessaging.AddListener(GameEvent.DialogEnds, OnMessageSkip, true);
            }
        }
    }

    /// <summary>
    /// Al terminar el mensaje, cambiamos de personaje.
    /// </summary>
    /// <param name="gameEvent"></param>
    /// <param name="param"></param>
    /// <returns></returns>
    private bool OnMessageSkip(GameEvent gameEvent, object[] param) {

        // Con esto conseguimos en cuanto acabe el mensaje, el cambio de personaje se producira.
        MAUMessaging.Send(GameEvent.LockInputSemaphoreIncrement, null);

        // Cambiamos el personaje.
        MAUWorld.Instance.ChangePlayerControl(playerId);
        return false;
    }

    #endregion GrowAnimationPart


    #region Auxiliar methods

    /// <summary>
    /// Muestra la A en la posición correspondiente al boton.
    /// </summary>
    private void ShowA() {
        if (MAUWorld.Instance.InputMode == MAUInputMode.GamePad && MAUViewportManager.Instance.CurrentViewport == null) {
            
            MAUWorld.Instance.UIController.GamePadUI.MiniA.transform.SetParent(this.gameObject.transform);

            if (this.Selected) {
                MAUWorld.Instance.UIController.GamePadUI.MiniA.SetPosition(new Vector2(106.0f, 245.0f));
            } else {
                MAUWorld.Instance.UIController.GamePadUI.MiniA.SetPosition(new Vector2(64.0f, 150.0f));
            }

            MAUWorld.Instance.UIController.GamePadUI.MiniA.Show(true);
        }
    }

    /// <summary>
    /// Oculta la A en la posición correspondiente al boton.
    /// </summary>
    private void HideA() {
        if (MAUWorld.Instance.InputMode == MAUInputMode.GamePad && MAUViewportManager.Instance.CurrentViewport == null) {
            if (MAUWorld.Instance.UIController.GamePadUI.MiniA.transform.parent == this.gameObject.transform) { 
                MAUWorld.Instance.UIController.GamePadUI.MiniA.Show(false);
            }
        }
    }

    #endregion Auxiliar methods
}
