using UnityEngine;
using TMPro;

/// <summary>
/// A text with one string per Language, in the enum's order.
/// </summary>
[System.Serializable]
public class Translation
{
    public TextMeshProUGUI text;
    public string[] strings;
}

public class TranslationDictionary : MonoBehaviour
{
    public static Language language;
    [SerializeField] private Translation[] translations;

    public void TranslateAll()
    {
        foreach (Translation translation in translations)
        {
            translation.text.text = translation.strings[(int)language];
        }
    }
}
