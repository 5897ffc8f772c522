using System;
using System.Linq;

/// <summary>
/// The player's language for the texts the code shows; the English text is the key.
/// </summary>
public static class CustomParseLanguage
{
    [Serializable]
    public class LanguageRow
    {
        public string key;
        /// <summary>
        /// One text a TestLanguageType; empty where the key itself is used.
        /// </summary>
        public string[] texts;
    }

    static LanguageRow[] rows;

    public static string GetLanguage(string key)
    {
        if (rows == null)
        {
            rows = GameControl.LoadTable<LanguageRow>("Language");
        }
        int language = (int)GameMain.GameEntry.OtherData.m_language;
        LanguageRow row = rows.FirstOrDefault(r => r.key == key);
        if (row == null || language >= row.texts.Length || string.IsNullOrEmpty(row.texts[language]))
        {
            return key;
        }
        return row.texts[language];
    }
}

/// <summary>
/// The languages of the language table, in the order of its texts.
/// </summary>
public enum TestLanguageType
{
    English,
    ChineseSimplified,
    ChineseTraditional
}
