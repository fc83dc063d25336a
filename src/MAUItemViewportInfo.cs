/*
 * Holds per-item viewport settings, such as the video flag and name, the size (960x720 by default)
 * and whether to open the inventory viewport. When a dialog ends, it can close the current
 * viewport.
 */
using UnityEngine;

public class MAUItemViewportInfo : MonoBehaviour
{
    public bool IsVideo = false;
    public bool CloseAfterDialogEnds = false;
    public string videoName;
    public Vector2 Size = new Vector2(960, 720);
    public bool OpenInventoryViewport = true;

    void Start()
    {
        MAUMessaging.AddListener(GameEvent.DialogEnds, OnDialogEnds, MAUMessaging.Priority.Lowest);
    }

    void OnDestroy()
    {
        MAUMessaging.RemoveListener(GameEvent.DialogEnds, OnDialogEnds);
    }

    bool OnDialogEnds(GameEvent gameEvent, params object[] param)
    {
        // Closes only if this object is active and CloseAfterDialogEnds is set.
        if (this.gameObject.activeInHierarchy && CloseAfterDialogEnds)
        {
            MAUViewportManager.Instance.CloseCurrentViewport();
        }

        return false;
    }

    void Update()
    {

    }
}
