/// <summary>
/// The methods a video event (VideoEvent.method, see VideoEvent.paramsPerEvent) can invoke.
/// </summary>
public interface IMAUVideoEventsHandler
{
    /// <summary>
    /// Every parameter, including positions, sizes, volumes, times and intensities, is typed as a
    /// string, so the handler receives each value as text rather than as a number.
    /// </summary>
    void ShowSub(string phraseIndex, string x, string y, string width, string peak);
    void ClearSub();
    void PlaySound(string soundType, string name, string fadeIn, string seek);
    void PlaySoundOnce(string soundType, string name, string fadeIn, string seek);
    void FadeSound(string soundType, string name, string targetVol, string time);
    void Vibrate(string motor, string intensity, string duration);
    void DisableReverb();
    void EnableReverb();
    void PresetReverb(string reverbPreset, string minDistance, string maxDistance);
}
