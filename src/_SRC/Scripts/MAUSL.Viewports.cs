/*
 * Script-facing helpers that open, close and wait on viewports and videos, handing each request to
 * MAUViewportManager, MAUWorld or its VideoManager. The coroutine versions start the action at
 * once and then check once per frame. They wait for the viewport to become Visible, for it to
 * leave OpenedViewports, or for a flag set by a video-end callback. The video helpers return
 * either a player, which the caller releases unless it is auto-released, or a viewport whose
 * onVideoEnds delegate is set or extended.
 */
using System.Collections;
using UnityEngine;

// MAUSL: viewports y vídeos
public static partial class MAUSL
{
    #region Viewports

    public static MAUIViewport OpenViewport(string _strViewport, bool _bOverlap = false, bool _bFromCenter = false, bool _bAnimate = true)
    {
        return MAUViewportManager.Instance.OpenViewport(_strViewport, _bOverlap, _bFromCenter, _bAnimate);
    }

    // Viewport de vídeo: _onVideoEnds se llama al acabar el vídeo
    public static MAUIViewport OpenViewport(string _strViewport, bool _bOverlap, MAUViewportVideo.OnVideoEnds _onVideoEnds)
    {
        // This overload always passes no center opening and animation on; only the overlap flag
        // comes from the caller.
        MAUIViewport viewport = OpenViewport(_strViewport, _bOverlap, false, true);
        // Any viewport that is not a video viewport is returned unchanged, and the callback is
        // dropped.
        MAUViewportVideo viewportVideo = viewport as MAUViewportVideo;
        if (viewportVideo != null)
        {
            // Plain assignment replaces any handler already on onVideoEnds instead of adding to
            // it.
            viewportVideo.onVideoEnds = _onVideoEnds;
        }

        return viewport;
    }

    // Acaba cuando el viewport se ha abierto, o cuando se ha vuelto a cerrar si _bWaitForClose
    public static IEnumerator OpenViewport_Coroutine(string _strViewport, bool _bOverlap, bool _bFromCenter, bool _bAnimate, bool _bWaitForClose = false)
    {
        MAUIViewport viewport = OpenViewport(_strViewport, _bOverlap, _bFromCenter, _bAnimate);
        if (viewport == null)
        {
            yield break;
        }

        // Checked once per frame; a viewport that is already Visible lets execution pass without
        // yielding.
        while (viewport.State != UIElementState.Visible)
        {
            yield return null;
        }

        if (_bWaitForClose)
        {
            // Closing is detected by the viewport leaving the manager's OpenedViewports map, not
            // by its state.
            while (MAUViewportManager.Instance.OpenedViewports.ContainsKey(viewport))
            {
                yield return null;
            }
        }
    }

    // Acaba cuando termina el vídeo del viewport, o cuando se ha cerrado si _bWaitForClose
    public static IEnumerator OpenVideoViewport_Coroutine(string _strViewport, bool _bOverlap, bool _bFromCenter = false, bool _bAnimate = true, bool _bWaitForClose = false)
    {
        // A non-video viewport makes the cast null and ends the coroutine at once, even though
        // that viewport may have been opened.
        MAUViewportVideo viewportVideo = OpenViewport(_strViewport, _bOverlap, _bFromCenter, _bAnimate) as MAUViewportVideo;
        if (viewportVideo == null)
        {
            yield break;
        }

        // Waits on the end callback instead of polling the video state; see WaitForVideoEnds.
        yield return WaitForVideoEnds(viewportVideo);

        if (_bWaitForClose)
        {
            while (MAUViewportManager.Instance.OpenedViewports.ContainsKey(viewportVideo))
            {
                yield return null;
            }
        }
    }

    public static MAUIViewport OpenSecondaryViewportInConversation(string _strViewport, bool _bAnimate = false)
    {
        // Goes through OpenSecondaryViewport, so no overlap or center option applies.
        return MAUViewportManager.Instance.OpenSecondaryViewport(_strViewport, _bAnimate);
    }

    public static void CloseViewport(string _strViewport, bool _bAnimate = true)
    {
        MAUViewportManager.Instance.CloseViewport(_strViewport, _bAnimate);
    }

    public static void CloseLastViewport()
    {
        MAUViewportManager.Instance.CloseCurrentViewport();
    }

    public static void CloseAllViewports()
    {
        MAUViewportManager.Instance.CloseAllViewports();
    }

    public static IEnumerator CloseAllViewports_Coroutine()
    {
        // Read before closing, because the close call can change which viewport is current; the
        // wait then tracks the one that was on top.
        MAUIViewport viewport = MAUViewportManager.Instance.CurrentViewport;
        // This method has no yield, so the close runs as soon as the method is called, not when
        // the returned enumerator is first stepped.
        CloseAllViewports();
        return WaitForViewportClosed(viewport);
    }

    // Los botones del viewport de personaje se cierran con él (MAUViewport3D.OnClose)
    public static void CloseViewportWithButtons()
    {
        MAUViewportManager.Instance.CloseCurrentViewport();
    }

    public static IEnumerator CloseViewportWithButtons_Coroutine()
    {
        // Same pattern as CloseAllViewports_Coroutine: capture the current viewport, close now,
        // return the waiting enumerator.
        MAUIViewport viewport = MAUViewportManager.Instance.CurrentViewport;
        CloseViewportWithButtons();
        return WaitForViewportClosed(viewport);
    }

    private static IEnumerator WaitForViewportClosed(MAUIViewport _viewport)
    {
        // Ends at once when there was no current viewport or the viewport is flagged
        // AvoidAutoclose.
        if (_viewport == null || _viewport.AvoidAutoclose)
        {
            yield break;
        }

        while (MAUViewportManager.Instance.OpenedViewports.ContainsKey(_viewport))
        {
            yield return null;
        }
    }

    #endregion

    #region Videos

    public static MAUViewportVideo ShowVideoFullScreen(string _strVideo, MAUViewportVideo.OnVideoEnds _onVideoEnds, string _strRowsFromHotspot = "", string _strEventsFrom = "", string _strAudioFromHotspot = "")
    {
        MAUViewportVideo viewportVideo = MAUWorld.Instance.ShowVideoFullScreenFromMAUSL(_strVideo, _strRowsFromHotspot, _strEventsFrom, _strAudioFromHotspot);
        if (viewportVideo != null)
        {
            viewportVideo.onVideoEnds = _onVideoEnds;
        }

        return viewportVideo;
    }

    // Acaba cuando termina el vídeo
    public static IEnumerator ShowVideoFullScreen_Coroutine(string _strVideo, bool _bAllowSkip = true, string _strRowsFromHotspot = "", string _strEventsFrom = "", string _strAudioFromHotspot = "")
    {
        MAUViewportVideo viewportVideo = MAUWorld.Instance.ShowVideoFullScreenFromMAUSL(_strVideo, _strRowsFromHotspot, _strEventsFrom, _strAudioFromHotspot);
        if (viewportVideo == null)
        {
            yield break;
        }

        // Set before waiting, so the skip setting applies to the whole playback.
        viewportVideo.AllowSkip = _bAllowSkip;

        yield return WaitForVideoEnds(viewportVideo);
    }

    // Al acabar, el vídeo pasa por End y al cerrarse se descarga (NotLoaded) en el mismo frame: se espera a su onVideoEnds
    private static IEnumerator WaitForVideoEnds(MAUViewportVideo _viewportVideo)
    {
        bool ended = false;
        // The anonymous delegate captures the local flag, so the loop below sees it change when
        // the video ends.
        MAUViewportVideo.OnVideoEnds onVideoEnds = delegate { ended = true; };
        // Added with += so a handler set earlier, such as the one from the OpenViewport video
        // overload, still runs.
        _viewportVideo.onVideoEnds += onVideoEnds;

        while (!ended)
        {
            yield return null;
        }

        // Removed afterwards so the video no longer calls this finished waiter.
        _viewportVideo.onVideoEnds -= onVideoEnds;
    }

    // Vídeo previo a una conversación: igual que ShowVideoFullScreen_Coroutine
    public static IEnumerator ShowVideoFullScreenConv_Coroutine(string _strVideo, bool _bAllowSkip = true, string _strRowsFromHotspot = "", string _strEventsFrom = "", string _strAudioFromHotspot = "")
    {
        // Returns the other enumerator directly, so the behaviour is the same, including the skip
        // flag.
        return ShowVideoFullScreen_Coroutine(_strVideo, _bAllowSkip, _strRowsFromHotspot, _strEventsFrom, _strAudioFromHotspot);
    }

    public static MAUVideoPlayer OverlapVideoInViewport(string _strVideo, MAUIViewport _viewport, bool _bAutoRelease, MAUVideoPlayer.OnVideoFinished _onVideoFinished = null)
    {
        // A null player means none was available; nothing plays and null is returned.
        MAUVideoPlayer videoPlayer = MAUWorld.Instance.VideoManager.Get(false);
        if (videoPlayer != null)
        {
            // Passes the viewport camera's depth cast to int plus one, e.g. depth 3 gives 4 and
            // depth 2.5 gives 3.
            videoPlayer.LoadAndPlayOverlaping(_strVideo, _viewport, (int)_viewport.ViewportCamera.depth + 1, _bAutoRelease, _onVideoFinished);
        }

        return videoPlayer;
    }

    public static MAUVideoPlayer OverlapVideoInViewport(string _strVideo, bool _bAutoRelease, MAUVideoPlayer.OnVideoFinished _onVideoFinished = null)
    {
        // Targets whichever viewport is current at the moment of the call.
        return OverlapVideoInViewport(_strVideo, MAUViewportManager.Instance.CurrentViewport, _bAutoRelease, _onVideoFinished);
    }

    // Acaba cuando termina el vídeo
    public static IEnumerator OverlapVideoInViewport_Coroutine(string _strVideo, MAUIViewport _viewport, bool _bAutoRelease = true, MAUVideoPlayer.OnVideoFinished _onVideoFinished = null)
    {
        bool finished = false;
        // The wrapper sets the completion flag first and then forwards to the caller's optional
        // callback.
        MAUVideoPlayer videoPlayer = OverlapVideoInViewport(_strVideo, _viewport, _bAutoRelease, delegate
        {
            finished = true;
            if (_onVideoFinished != null)
            {
                _onVideoFinished();
            }
        });

        // With no player there is nothing to wait for; otherwise this checks once per frame until
        // the wrapper has run.
        while (videoPlayer != null && !finished)
        {
            yield return null;
        }
    }

    public static IEnumerator OverlapVideoInViewport_Coroutine(string _strVideo, bool _bAutoRelease = true, MAUVideoPlayer.OnVideoFinished _onVideoFinished = null)
    {
        // The current viewport is read when this method is called, not when the coroutine starts
        // running.
        return OverlapVideoInViewport_Coroutine(_strVideo, MAUViewportManager.Instance.CurrentViewport, _bAutoRelease, _onVideoFinished);
    }

    public static MAUVideoPlayer OverlapVideoInConversationViewport(string _strVideo, MAUAlignment _alignment, bool _bAutoRelease, MAUVideoPlayer.OnVideoFinished _onVideoFinished)
    {
        MAUIViewport left, right;
        MAUViewportManager.Instance.GetLeftRightConversationViewports(out left, out right);
        // Any alignment other than Left selects the right-hand viewport.
        return OverlapVideoInViewport(_strVideo, (_alignment == MAUAlignment.Left) ? left : right, _bAutoRelease, _onVideoFinished);
    }

    public static void ReleaseVideo(MAUVideoPlayer _videoPlayer)
    {
        // Gives the player back to VideoManager; players started without auto release need this
        // call.
        MAUWorld.Instance.VideoManager.Release(_videoPlayer);
    }

    #endregion
}
