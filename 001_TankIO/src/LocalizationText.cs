using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's texts by key, read from Resources/Localization/<language> (one "key=value" a line).
/// Only English ships: a language without a text file gets the English texts.
/// </summary>
public static class LocalizationText
{
    private const string defaultLanguage = "English";
    private static Dictionary<string, string> texts;

    public static string GetText(string key)
    {
        if (texts == null)
        {
            SetLanguage(defaultLanguage);
        }
        string text;
        if (texts.TryGetValue(key, out text))
        {
            return text;
        }
        // A key with no text shows the key itself.
        return key;
    }

    public static void SetLanguage(string lang)
    {
        TextAsset file = Resources.Load("Localization/" + lang) as TextAsset;
        if (file == null)
        {
            file = Resources.Load("Localization/" + defaultLanguage) as TextAsset;
        }
        texts = ReadTexts(file.text);
    }

    private static Dictionary<string, string> ReadTexts(string content)
    {
        Dictionary<string, string> result = new Dictionary<string, string>();
        foreach (string line in content.Split('\n'))
        {
            int separator = line.IndexOf('=');
            if (separator > 0)
            {
                result[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).TrimEnd('\r');
            }
        }
        return result;
    }
}
