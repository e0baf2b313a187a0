/// <summary>
/// Each value indexes the strings of a TranslationDictionary entry.
/// </summary>
public enum Language
{
    English,
    German,
    French
}
