/*
 * Pools prefab-based video players. Awake instantiates the Resources prefab
 * "Movies/MAUVideoPlayer_AVPro" defaultVideoPlayersCount times (only once on Xbox One and PS4),
 * parents each one under this object and deactivates it. Get hands out the first free player,
 * marks it busy and activates it. Release unloads and resets a busy player, then marks it free and
 * deactivates it again. Callers must return players through Release rather than destroying them,
 * because the dictionary keeps its references.
 */
using System.Collections.Generic;

using UnityEngine;

public class MAUVideoManager : MonoBehaviour
{
	public int defaultVideoPlayersCount = 2;

	/// <summary>
	/// Maps each pooled player to whether it is free. The value is true after creation or Release,
	/// and false while Get has handed the player out.
	/// </summary>
	public Dictionary<MAUVideoPlayer, bool> players = new Dictionary<MAUVideoPlayer, bool>();

	private void Awake()
	{
		for (int i = 0; i < defaultVideoPlayersCount; i++)
		{
			MAUVideoPlayer videoPlayer = CreateVideoPlayer();

			if (videoPlayer != null)
			{
				videoPlayer.gameObject.name = "VideoPlayer_" + i;
			}

			// Breaking after the first iteration leaves consoles with a single pooled player.
			if (Application.platform == RuntimePlatform.XboxOne || Application.platform == RuntimePlatform.PS4)
			{
				break;
			}
		}
	}

	private void OnDestroy()
	{
		foreach(MAUVideoPlayer player in players.Keys)
		{
			if(player != null)
			{
				Destroy(player.gameObject);
			}
		}

		players.Clear();
	}

	private MAUVideoPlayer CreateVideoPlayer()
	{
		MAUVideoPlayer videoPlayer = null;

		string extraPostFix = "_AVPro";

		GameObject videoPlayerPrefabInstance = Instantiate(Resources.Load("Movies/" + "MAUVideoPlayer" + extraPostFix)) as GameObject;

		if (videoPlayerPrefabInstance != null)
		{
			videoPlayerPrefabInstance.transform.SetParent(gameObject.transform);
			// players.Count is read before the new player is added, so the first player sits at
			// x=0, the second at x=10, and so on.
			videoPlayerPrefabInstance.transform.localPosition = new Vector3(10 * players.Count, 10, 0);

			videoPlayer = videoPlayerPrefabInstance.GetComponent<MAUVideoPlayer>();

			if (videoPlayer != null)
			{
				players.Add(videoPlayer, true);
			}
			else
			{
				Debug.LogError("[MAUVideoManager] No se ha encontrado el componente 'MAUVideoPlayer' en el prefab '" + "Movies/" + "MAUVideoPlayer" + "'");
			}

			// The instance is deactivated even when the component is missing; Get reactivates
			// whichever player it hands out.
			videoPlayerPrefabInstance.SetActive(false);
		}
		else
		{
			Debug.LogError("[MAUVideoManager] Error al instanciar '" + "Movies/" + "MAUVideoPlayer" + "'");
		}

		return videoPlayer;
	}

	public MAUVideoPlayer Get(bool isFullScreen = false)
	{
		MAUVideoPlayer video = null;

		int i = 0;
		// Dictionary enumeration order decides which free player is returned. When every player is
		// busy the result is null and an error is logged.
		foreach (KeyValuePair<MAUVideoPlayer, bool> player in players)
		{
			if (player.Value)
			{
				video = player.Key;
				break;
			}

			i++;
		}

		if (video == null)
		{
			Debug.LogError("[MAUVideoManager] Incrementa este valor o libera (Release) los players que no uses.");
		}

		if (video != null)
		{
			players[video] = false;
			video.gameObject.SetActive(true);
		}

		return video;
	}

	public void Release(MAUVideoPlayer player)
	{
		if (players.ContainsKey(player))
		{
			// A player that is already free is left untouched, so a second Release of the same
			// player does nothing.
			if (!players[player])
			{
				Debug.Log("[MAUVideoManager] Releasing: " + player.m_movieName);

				player.Unload();
				player.Reset();

				if (players.Count > defaultVideoPlayersCount)
				{
					Debug.LogError("[MAUVideoManager] Eliminando un video player extra. El nº de players por defecto es " + defaultVideoPlayersCount + ". Incrementa este valor o libera (Release) los players que no uses.");
					players.Remove(player);
					Destroy(player.gameObject);
				}
				else
				{
					players[player] = true;
					player.gameObject.SetActive(false);
				}
			}
		}
		else
		{
			Debug.LogError("[MAUVideoManager] El video player que estas intentando liberar (" + (player != null ? player.gameObject.name : "null") + ") No pertenece a la pool. Haz un 'VideoManager.Get()' en lugar de instanciar el prefab a cojon.");
		}
	}
}
