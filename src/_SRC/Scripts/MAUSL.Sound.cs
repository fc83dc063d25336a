/*
 * Most calls here broadcast a GameEvent with their arguments in a fixed order and leave the
 * receiving channels to act. PlaySoundOnce goes straight to the SoundController's one-shot player,
 * and the reverb calls edit the controller's reverb zone, doing nothing when there is none.
 */
using UnityEngine;

// MAUSL: sonido. Los canales de la escena (MAUChannel/MAUChannelMusic) atienden los mensajes por tipo y nombre
public static partial class MAUSL
{
    public static void PlaySound(MAUSoundType _type, string _strChannel, bool _bFadeIn = false, float _fSeekSeconds = 0f)
    {
        // The parameters go out as type, channel, fade flag and seek seconds, in that order.
        MAUMessaging.Send(GameEvent.StartSound, _type, _strChannel, _bFadeIn, _fSeekSeconds);
    }

    // _fTime = 0: tiempo de fundido por defecto del canal
    public static void FadeSound(MAUSoundType _type, string _strChannel, float _fEndVolume = 0f, float _fTime = 0f)
    {
        MAUMessaging.Send(GameEvent.FadeSound, _type, _strChannel, _fEndVolume, _fTime);
    }

    public static void PanSound(MAUSoundType _type, string _strChannel, float _fPanStereo)
    {
        MAUMessaging.Send(GameEvent.PanSound, _type, _strChannel, _fPanStereo);
    }

    public static void SuspendMusic(string _strChannel)
    {
        MAUMessaging.Send(GameEvent.SuspendMusic, _strChannel);
    }

    public static void RestoreMusic(string _strChannel)
    {
        MAUMessaging.Send(GameEvent.RestoreMusic, _strChannel);
    }

    public static void SuspendAmbienceMusicDuring(float _fSeconds)
    {
        MAUMessaging.Send(GameEvent.SuspendAmbienceMusicDuring, _fSeconds);
    }

    public static MAUChannel PlaySoundOnce(MAUSoundType _type, string _strName, bool _bFadeIn = false, float _fSeekSeconds = 0f, float _fVolume = -1f, bool _bForceStart = false)
    {
        // Returns the channel used, so the caller can keep it and pass it back to the overload
        // below.
        return MAUWorld.Instance.SoundController.PlayOnce.Play(_type, _strName, _bFadeIn, _fSeekSeconds, _fVolume, _bForceStart);
    }

    // Reutiliza el canal dado (uno nuevo del pool si es null)
    public static MAUChannel PlaySoundOnce(MAUChannel _channel, MAUSoundType _type, string _strName, bool _bFadeIn = false, float _fSeekSeconds = 0f, float _fVolume = -1f, bool _bForceStart = false)
    {
        if (_channel == null)
        {
            // A null channel falls back to a pooled one, which is returned.
            return PlaySoundOnce(_type, _strName, _bFadeIn, _fSeekSeconds, _fVolume, _bForceStart);
        }

        MAUWorld.Instance.SoundController.PlayOnce.Play(_channel, _type, _strName, _bFadeIn, _fSeekSeconds, _fVolume, _bForceStart);
        // The caller's own channel is returned, so it can be passed in again.
        return _channel;
    }

    // Reverb del bloque actual (puede no haberlo)
    public static void EnableReverb()
    {
        AudioReverbZone reverbZone = MAUWorld.Instance.SoundController.reverbZone;
        if (reverbZone != null)
        {
            reverbZone.enabled = true;
        }
    }

    public static void DisableReverb()
    {
        AudioReverbZone reverbZone = MAUWorld.Instance.SoundController.reverbZone;
        if (reverbZone != null)
        {
            reverbZone.enabled = false;
        }
    }

    public static void PresetReverb(AudioReverbPreset _preset, float _fMinDistance, float _fMaxDistance)
    {
        AudioReverbZone reverbZone = MAUWorld.Instance.SoundController.reverbZone;
        if (reverbZone != null)
        {
            // Preset and both distances are set together; inside the min distance the reverb
            // applies fully, and it fades out toward the max distance.
            reverbZone.reverbPreset = _preset;
            reverbZone.minDistance = _fMinDistance;
            reverbZone.maxDistance = _fMaxDistance;
        }
    }
}
