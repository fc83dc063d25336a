using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Esta clase controla las ventanas que aparecen cuando el usuario selecciona el modo de usar un item con otro.
/// </summary>
public class MAUUseWindowController : MonoBehaviour {

    /// <summary>
    /// Indica la plantilla que vamos a usar para una ventana cualquiera.
    /// </summary>
    public MAUItemToUseWith itemToUseWithTemplate;

    /// <summary>
    /// Indica si Unity debe de mostrar una interrogación en vez de un ítem.
    /// </summary>
    public bool ShowQuestionMark;

    /// <summary>
    /// Indica si las ventanas de visualización se deben de cerrar al finalizar el diálogo.
    /// </summary>
    public bool AvoidCloseItemsWhenDialogsEnds;




    #region Auxiliar properties

    /// <summary>
    /// Indica si se están mostrando ítems o no.
    /// </summary>
    public bool ShowingItems {
        get { return this.itemsToUseWith.Count > 0; }
    }

    /// <summary>
    /// Indica la propiedad del ítem usado con más reciente.
    /// </summary>
    public MAUItemToUseWith CurrentItemToUseWith {
        get { return this.currentItemToUseWith; }
    }

    #endregion Auxiliar properties

    #region Private members
    private MAUItemToUseWith currentItemToUseWith = null;
    private List<MAUItemToUseWith> itemsToUseWith = new List<MAUItemToUseWith>();
    private AvailableSides currentAvailableSides = AvailableSides.BOTH;

    #endregion Private members





    /// <summary>
    /// Evento que se desencadena una sola vez y al inicio del programa.
    /// </summary>
    void Start() {
        // Decidimos cerrar los ítems si se da el evento de pasar los diálogos.
        MAUMessaging.AddListener(GameEvent.DialogSkipped, OnDialogSkipped, MAUMessaging.Priority.Lowest);
    }

    /// <summary>
    /// Desconectamos métodos del evento.
    /// </summary>
    void OnDestroy() {
        MAUMessaging.RemoveListener(GameEvent.DialogSkipped, OnDialogSkipped);
    }

    void Update() {
        if (!MAUDialogManager.Instance.IsShowingDialog && this.ShowQuestionMark) {
            this.OpenItemToUseWithWindow(null, 0);
            this.ShowQuestionMark = false;
        }
    }

    #region Private methods
    /// <summary>
    /// Método que se encarga de saber en que lado hay espacio libre para poner un ítem.
    /// </summary>
    /// <returns>Enumeración que indica la disponibilidad de espacio.</returns>
    private AvailableSides AvailableSidesOfViewport() {
        bool left  = false;
        bool right = false;
        
        if (MAUViewportManager.Instance.CurrentViewport.OriginalX >= MAUConstants.ITEMTOUSEWITH_NOT_OVERLAP_SIZE + MAUViewportManager.Instance.ViewportsPositionSafeZone.x) {
            left = true;
        }
        
        if (MAUViewportManager.Instance.CurrentViewport.OriginalX + MAUViewportManager.Instance.CurrentViewport.OriginalWidth + MAUConstants.ITEMTOUSEWITH_NOT_OVERLAP_SIZE <= MAUViewportManager.Instance.ViewportsPositionSafeZone.xMax) {
            right = true;
        }

        if (left) {
            if (right) {
                return AvailableSides.BOTH;
            }
            else {
                return AvailableSides.LEFT;
            }
        }
        else {
            if (right) {
                return AvailableSides.RIGHT;
            }
            else {
                return AvailableSides.NONE;
            }
        }
    }
    #endregion Private methods



    /// <summary>
    /// Cerrar todas las ventanas que se muestran con los ítems posibles.
    /// </summary>
    public void CloseAllItemToUseWithWindows() {
        if (this.itemsToUseWith.Count > 0) {
            // Mostramos la animación de cierrre de cada ventana y sus ítems.
            for (int i = 0; i < this.itemsToUseWith.Count; ++i) {
                if (this.itemsToUseWith[i].InventoryItem != null) {
                    this.itemsToUseWith[i].InventoryItem.Restore();
                }
                this.itemsToUseWith[i].Hide(0.1f * (this.itemsToUseWith.Count - (i + 1)));
            }
            this.itemsToUseWith.Clear();

            if (MAUViewportManager.Instance.CurrentViewportSettings != null && MAUViewportManager.Instance.CurrentViewportSettings.IsCharacterViewport) {
                MAUWorld.Instance.UIController.ViewportUI.ViewportButtonsController.Show(false);
                MAUWorld.Instance.UIController.ViewportUI.ViewportButtonsControllerClose.Show();
            }

            // Borramos los ítems que estaban seleccionados.
            MAUWorld.Instance.UsingItems.Clear();

            // Borramos el ítem más reciente.
            this.currentItemToUseWith = null;

            // Decimos a quiencumpla que hemos cerrado las ventanas.
            MAUMessaging.Send(GameEvent.ItemsToUseWithWindowsClosed, null);
        }
    }

    /// <summary>
    /// Abrir una nueva ventana de ítem o no, con el ítem que indiquemos.
    /// </summary>
    /// <param name="item">El ítem que deseamos poner.</param>
    /// <param name="_itemsNeeded">Cuántos ítems necesita elegir el jugador.</param>
    public void OpenItemToUseWithWindow(MAUInventoryItem item, int _itemsNeeded) {
        MAUItemToUseWith itemToUseWith = null;

        // Decidimos la forma de hacer posición.
        if (this.itemsToUseWith.Count == 0) {
            currentAvailableSides = this.AvailableSidesOfViewport();

            // Ocultamos los botones del ratón/pad mientras que usamos estas ventanas.
            MAUWorld.Instance.UIController.ViewportUI.ViewportButtonsController.Hide(false, true);
            MAUWorld.Instance.UIController.ViewportUI.ViewportTip.Hide(true, false);
        }

        // Solo si estamos colocando otro ítem y el anterior lo hemos hecho correctamente, logramos.
        if (this.itemsToUseWith.Count > 0) {
            MAUTutorial.Instance.flags.userCompleteMultipleAction = true;
        }

        // Decidimos si vamos a actualizar o no una ventana.
        bool questionMarkOverItem = false;
        if (this.itemsToUseWith.Count > 1 && this.itemsToUseWith[this.itemsToUseWith.Count-1].ShowingQuestionMark) {
            itemToUseWith = this.itemsToUseWith[this.itemsToUseWith.Count - 1];
            questionMarkOverItem = true;
        }

        if (itemToUseWith == null) {
            itemToUseWith = Instantiate(itemToUseWithTemplate);
            itemToUseWith.gameObject.SetActive(true);
            itemToUseWith.transform.SetParent(this.transform);
            itemToUseWith.transform.localScale = Vector3.one;
            itemToUseWith.transform.localPosition = Vector3.zero;

            this.itemsToUseWith.Add(itemToUseWith);
        }

        // Nombramos la ventana y le asignamos el ítem.
        itemToUseWith.name = "ItemToUseWith_" + (item == null ? "QM" : item.Key);
        itemToUseWith.SetInventoryItem(item);

        currentItemToUseWith = itemToUseWith;

        // Decidimos ya la posición final.
        this.SetTargetPosition(itemToUseWith, questionMarkOverItem);
    }

    private void SetTargetPosition(MAUItemToUseWith item, bool itemOverQuestionMark) {
        if (currentAvailableSides == AvailableSides.BOTH) {
            switch (itemsToUseWith.Count) {
                case 1: // First item.
                    item.Show(new Vector2(this.Left(), this.Middle()), itemOverQuestionMark);
                    break;
                case 2: // Second item.
                    item.Show(new Vector2(this.Right(), this.Middle()), itemOverQuestionMark);
                    break;
                case 3: // Third item.
                    itemsToUseWith[0].Move(new Vector2(this.Left(), this.Top()));
                    item.Show(new Vector2(this.Left(), this.Bottom()), itemOverQuestionMark);
                    break;
                case 4: // Fourth item.
                    itemsToUseWith[1].Move(new Vector2(this.Right(), this.Top()));
                    item.Show(new Vector2(this.Right(), this.Bottom()), itemOverQuestionMark);
                    break;
            }
        }
        else if (currentAvailableSides == AvailableSides.LEFT) {
            switch (itemsToUseWith.Count) {
                case 1: // First item.
                    item.Show(new Vector2(this.Left(), this.Middle()), itemOverQuestionMark);
                    break;
                case 2: // Second item.
                    itemsToUseWith[0].Move(new Vector2(this.Left(), this.Top()));
                    item.Show(new Vector2(this.Left(), this.Bottom()), itemOverQuestionMark);
                    break;
                default:
                    Debug.LogError("[MAUUseWindowController] Solo hay un lado disponible.");
                    break;
            }
        }
        else if (currentAvailableSides == AvailableSides.RIGHT) {
            switch (itemsToUseWith.Count) {
                case 1: // First item.
                    item.Show(new Vector2(this.Right(), this.Middle()), itemOverQuestionMark);
                    break;
                case 2: // Second item.
                    itemsToUseWith[0].Move(new Vector2(this.Right(), this.Top()));
                    item.Show(new Vector2(this.Right(), this.Bottom()), itemOverQuestionMark);
                    break;
                default:
                    Debug.LogError("[MAUUseWindowController] Solo hay un lado disponible.");
                    break;
            }
        }
    }

    /// <summary>
    /// Esta enumeración interna representa lo que está disponible en un visor.
    /// </summary>
    private enum AvailableSides {
        NONE  = 0,
        BOTH  = 1,
        LEFT  = 2,
        RIGHT = 3,
        LEFT_R_L = 4,
        LEFT_R_L_R = 5
    }

    #region Private methods for positioning
    /// <summary>
    /// Devuelve la posición izquierda.
    /// </summary>
    /// <returns>Referencia left.</returns>
    private float Left() {
        return MAUViewportManager.Instance.CurrentViewport.OriginalX - MAUConstants.ITEMTOUSEWITH_WINDOW_MOVE_SIZE;
    }

    /// <summary>
    /// Devuelve la posición de la derecha.
    /// </summary>
    /// <returns>Referencia right.</returns>
    private float Right() {
        return MAUViewportManager.Instance.CurrentViewport.OriginalX + MAUViewportManager.Instance.CurrentViewport.OriginalWidth + MAUConstants.ITEMTOUSEWITH_WINDOW_MOVE_SIZE;
    }

    /// <summary>
    /// Devuelve la posición encima del centro.
    /// </summary>
    /// <returns>Referencia top.</returns>
    private float Top() {
        return this.Middle() + MAUConstants.ITEMTOUSEWITH_VERTICAL_DISTANCE_TO_CENTER;
    }

    /// <summary>
    /// Regresa justo la posición del centro.
    /// </summary>
    /// <returns>Referencia middle.</returns>
    private float Middle() {
        return MAUConstants.REFERENCE_RESOLUTION_HEIGHT - 8.0f - MAUViewportManager.Instance.CurrentViewport.OriginalY - MAUViewportManager.Instance.CurrentViewport.OriginalHeight / 2 + MAUResolutionManager.BottomSpace;
    }

    /// <summary>
    /// Devuelve la posición inferior respecto el centro.
    /// </summary>
    /// <returns>Referencia bottom.</returns>
    private float Bottom() {
        return this.Middle() - MAUConstants.ITEMTOUSEWITH_VERTICAL_DISTANCE_TO_CENTER;
    }
    #endregion Private methods for positioning



    #region Events

    /// <summary>
    /// Evento que se desencadena cuando el jugador pasa un diálogo.
    /// </summary>
    /// <param name="gameEvent">El evento recibido.</param>
    /// <param name="param">Parámetros del evento.</param>
    /// <returns>Si se ha terminado de ejecutar o no el evento.</returns>
    private bool OnDialogSkipped(GameEvent gameEvent, object[] param) {

        int nAvailables = 0;

        // Recorremos toda la lista de diálogos que se han pasado.
        if (param.Length >= 2) {
            Queue<MAUScriptRow> playedDialogs = (Queue<MAUScriptRow>)param[1];
            foreach (MAUScriptRow row in playedDialogs) {
                if (!MAUDialogManager.Instance.SkipPhraseList.Contains(row.PharseID) &&
                    row.Character != "MAUSL") {
                    nAvailables++;
                }
            }
        }

        // Una vez repasado toda la lista, decidimos si hemos de cerrar las ventanas.
        if (MAUWorld.Instance.UsingItems.Count == 0 && this.ShowingItems && nAvailables == 0 && !AvoidCloseItemsWhenDialogsEnds) {
            this.CloseAllItemToUseWithWindows();
        }

        return false;
    }

    #endregion Events

    public bool IsItemOpened(MAUInventoryItem item) {
        foreach (MAUItemToUseWith it in this.itemsToUseWith) {
            if (it.InventoryItem == item) {
                return true;
            }
        }
        return false;
    }
}
