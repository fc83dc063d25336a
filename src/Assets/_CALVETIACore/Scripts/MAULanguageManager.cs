/*
 * Holds two language codes, one for texts and subtitles and one for voices, and converts between
 * those code strings and MAULanguage values. Only the text language sends GameEvent.ChangeLanguage
 * when it changes; the audio code is a plain public field that changes without notice.
 */
using UnityEngine;

// Idioma de los subtítulos/textos (CurrentLanguage) y de las voces (currentAudioLanguage), con los códigos del guión
public class MAULanguageManager : MonoBehaviour
{
    private static readonly string[] availableLanguages = new string[] { "en", "de", "fr", "it", "es", "ru", "po", "nl" };

    private string currentLanguage = "en";

    public string currentAudioLanguage = "en";

    public string[] AvailableLanguages
    {
        get { return availableLanguages; }
    }

    public string CurrentLanguage
    {
        get { return currentLanguage; }
        // The new code is stored before the event is sent, so listeners see it; assigning the code
        // already in use sends nothing.
        set
        {
            if (value != currentLanguage)
            {
                currentLanguage = value;
                MAUMessaging.Send(GameEvent.ChangeLanguage);
            }
        }
    }

    public MAULanguage CurrentLanguageEnum
    {
        get { return GetLanguageEnum(currentLanguage); }
    }

    public MAULanguage AudioLanguageEnum
    {
        get { return GetLanguageEnum(currentAudioLanguage); }
    }

    /// <summary>
    /// Any code not listed, including "en" and null, falls to DEFAULT; for example "pl" gives
    /// DEFAULT, because Polish is matched as "po".
    /// </summary>
    public MAULanguage GetLanguageEnum(string languageCode)
    {
        switch (languageCode)
        {
            case "fr": return MAULanguage.FRENCH;
            case "de": return MAULanguage.GERMAN;
            case "es": return MAULanguage.SPANISH;
            case "it": return MAULanguage.ITALIAN;
            case "nl": return MAULanguage.DUTCH;
            case "po": return MAULanguage.POLISH;
            case "ru": return MAULanguage.RUSSIAN;
            default: return MAULanguage.DEFAULT;
        }
    }

    /// <summary>
    /// This is the reverse of GetLanguageEnum, and DEFAULT maps back to "en", so an unknown code
    /// comes back as "en" after a round trip.
    /// </summary>
    public string GetLanguageFromEnum(MAULanguage language)
    {
        switch (language)
        {
            case MAULanguage.FRENCH: return "fr";
            case MAULanguage.GERMAN: return "de";
            case MAULanguage.SPANISH: return "es";
            case MAULanguage.ITALIAN: return "it";
            case MAULanguage.DUTCH: return "nl";
            case MAULanguage.POLISH: return "po";
            case MAULanguage.RUSSIAN: return "ru";
            default: return "en";
        }
    }
}
