/*
 * Borrows a video player from the world's video manager and points it at this object's mesh
 * renderer while a streaming-assets clip loads. Reset undoes the swap and returns the player. A
 * new load starts only when none is in progress. The load's callback, Play(bool), starts playback
 * and shows the mesh, or resets on failure.
 */
using UnityEngine;

public class MAUPlayVideo : MonoBehaviour
{
    public string m_videoName;
    public bool m_loop;
    public bool loading;
    public int m_width;
    public int m_height;

    public MAUVideoPlayer videoPlayer;
    public MeshRenderer mesh;
    MeshRenderer backupMesh;

    void OnDisable()
    {
        Reset();
    }

    void OnDestroy()
    {
        Reset();
    }

    public void Reset()
    {
        loading = false;
        if (videoPlayer != null)
        {
            // Restore the player's own renderer before release, since Play replaced it with this
            // object's mesh.
            videoPlayer.MeshRenderer = backupMesh;
            MAUWorld.Instance.VideoManager.Release( videoPlayer );
            videoPlayer = null;
            mesh.enabled = false;
        }
    }

    public void Play(string videoName, bool loop = false)
    {
        if (loading == false)
        {
            Reset();
            videoPlayer = MAUWorld.Instance.VideoManager.Get( false );
            
            backupMesh = videoPlayer.MeshRenderer;
            videoPlayer.MeshRenderer = mesh;
            
			videoPlayer.MeshRenderer.material = backupMesh.material;
			
            m_videoName = videoName;
            m_loop = loop;

            loading = true;

            // Play here is the bool overload, used as the completion callback; loading stays true
            // until it reports success.
            videoPlayer.LoadFromStreamingAssetsSync(m_videoName, m_width, m_height, Play, string.Empty);
        }
    }

    void Play(bool success)
    {
        if (success)
        {
            videoPlayer.Loop = m_loop;
            videoPlayer.Play();
            videoPlayer.orthoCamera.enabled = false;
            mesh.enabled = true;

            loading = false;
        }
        else
        {
            Debug.LogError("No funciona leches!");
            Reset();
        }
    }
}
