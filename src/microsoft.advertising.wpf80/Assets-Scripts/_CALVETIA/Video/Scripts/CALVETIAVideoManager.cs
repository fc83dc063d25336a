using System.Collections.Generic;

using UnityEngine;

public class CALVETIAVideoManager : MonoBehaviour
{
	public int defaultVideoPlayersCount = 2;

	public Dictionary<CALVETIAVideoPlayer, bool> players = new Dictionary<CALVETIAVideoPlayer, bool>();

	private void Awake()
	{
		for (int i = 0; i < defaultVideoPlayersCount; i++)
		{
			CALVETIAVideoPlayer videoPlayer = CreateVideoPlayer();

			if (videoPlayer != null)
			{
				videoPlayer.gameObject.name = "VideoPlayer_" + i;
			}

			if (Application.platform == RuntimePlatform.XboxOne || Application.platform == RuntimePlatform.PS4)
			{
				break;
			}
		}
	}

	private void OnDestroy()
	{
		foreach(CALVETIAVideoPlayer player in players.Keys)
		{
			if(player != null)
			{
				Destroy(player.gameObject);
			}
		}

		players.Clear();
	}

	private CALVETIAVideoPlayer CreateVideoPlayer()
	{
		CALVETIAVideoPlayer videoPlayer = null;

		string extraPostFix = "_AVPro";

		GameObject videoPlayerPrefabInstance = Instantiate(Resources.Load("Movies/" + "CALVETIAVideoPlayer" + extraPostFix)) as GameObject;

		if (videoPlayerPrefabInstance != null)
		{
			videoPlayerPrefabInstance.transform.SetParent(gameObject.transform);
			videoPlayerPrefabInstance.transform.localPosition = new Vector3(10 * players.Count, 10, 0);

			videoPlayer = videoPlayerPrefabInstance.GetComponent<CALVETIAVideoPlayer>();

			if (videoPlayer != null)
			{
				players.Add(videoPlayer, true);
			}
			else
			{
				Debug.LogError("[CALVETIAVideoManager] No se ha encontrado el componente 'CALVETIAVideoPlayer' en el prefab '" + "Movies/" + "CALVETIAVideoPlayer" + "'");
			}

			videoPlayerPrefabInstance.SetActive(false);
		}
		else
		{
			Debug.LogError("[CALVETIAVideoManager] Error al instanciar '" + "Movies/" + "CALVETIAVideoPlayer" + "'");
		}

		return videoPlayer;
	}

	public CALVETIAVideoPlayer Get(bool isFullScreen = false)
	{
		CALVETIAVideoPlayer video = null;

		int i = 0;
		foreach (KeyValuePair<CALVETIAVideoPlayer, bool> player in players)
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
			Debug.LogError("[CALVETIAVideoManager] Incrementa este valor o libera (Release) los players que no uses.");
		}

		if (video != null)
		{
			players[video] = false;
			video.gameObject.SetActive(true);
		}

		return video;
	}

	public void Release(CALVETIAVideoPlayer player)
	{
		if (players.ContainsKey(player))
		{
			if (!players[player])
			{
				Debug.Log("[CALVETIAVideoManager] Releasing: " + player.m_movieName);

				player.Unload();
				player.Reset();

				if (players.Count > defaultVideoPlayersCount)
				{
					Debug.LogError("[CALVETIAVideoManager] Eliminando un video player extra. El nº de players por defecto es " + defaultVideoPlayersCount + ". Incrementa este valor o libera (Release) los players que no uses.");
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
			Debug.LogError("[CALVETIAVideoManager] El video player que estas intentando liberar (" + (player != null ? player.gameObject.name : "null") + ") No pertenece a la pool. Haz un 'VideoManager.Get()' en lugar de instanciar el prefab a cojon.");
		}
	}
}
