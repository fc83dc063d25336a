/*
 * Shows or hides its GameObject according to which player is in control. With owner PlayerOne it
 * stays active only for player 1, with PlayerTwo only for player 2, and with Both always. The rule
 * is reapplied on every player change and once the level has fully loaded.
 */
using UnityEngine;

public class MAUEnableDisableAccordingToPlayer : MonoBehaviour {
    public MAUSceneObjectOwner owner;
    // Use this for initialization
    void Start () {
        // Listening runs from Start until OnDestroy rather than only while enabled, so a hidden
        // object still hears the next change and can show itself again.
        MAUMessaging.AddListener(GameEvent.ChangePlayer, OnChangePlayer, MAUMessaging.Priority.High);
        MAUMessaging.AddListener(GameEvent.LevelFullyLoaded, OnLevelFullyLoaded);
    }

    void OnDestroy()
    {
        MAUMessaging.RemoveListener(GameEvent.ChangePlayer, OnChangePlayer);
        MAUMessaging.RemoveListener(GameEvent.LevelFullyLoaded, OnLevelFullyLoaded);
    }

    private bool OnChangePlayer(GameEvent gameEvent, params object[] param)
    {
        // Unity reports a destroyed component as null, so an event arriving after destruction does
        // nothing.
        if (this == null)
        {
            return false;
        }

        if (MAUWorld.Instance.IsGameObjectDisabled(gameObject))
        {
            return false;
        }


        int playerId = (int)param[0];

        switch (owner)
        {
            case MAUSceneObjectOwner.Both:
                gameObject.SetActive(true);
                break;
            case MAUSceneObjectOwner.PlayerOne:
                gameObject.SetActive(playerId == 1);
                break;
            case MAUSceneObjectOwner.PlayerTwo:
                gameObject.SetActive(playerId == 2);
                break;
        }
        return false;
    }

    private bool OnLevelFullyLoaded(GameEvent gameEvent, params object[] param)
    {
        OnChangePlayer(GameEvent.ChangePlayer, MAUWorld.Instance.CurrentPlayerControl);
        return false;
    }

    // Update is called once per frame
    void Update () {
	}
}
