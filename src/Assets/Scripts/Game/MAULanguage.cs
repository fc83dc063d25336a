// Idiomas del juego, en el orden de sus columnas en el menú de idioma (DEFAULT: inglés)
public enum MAULanguage
{
    DEFAULT,
    FRENCH,
    GERMAN,
    SPANISH,
    ITALIAN,
    DUTCH,
    PORTUGUESE,
    POLISH,
    RUSSIAN
}
