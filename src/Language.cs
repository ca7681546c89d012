using System.Collections.Generic;

namespace TextLocalization
{
    /// <summary>
    /// The texts of the current language. appendLanguage takes a language file as the server sends
    /// it: one "key=value" a line, "\n" inside a value standing for a line break; later texts
    /// replace earlier ones of the same key.
    /// </summary>
    public static class Language
    {
        static Dictionary<string, string> m_Texts = new Dictionary<string, string>();

        /// <summary>
        /// A key without a text comes back as the key itself.
        /// </summary>
        public static string text(string key)
        {
            string value;
            return m_Texts.TryGetValue(key, out value) ? value : key;
        }

        public static void appendLanguage(string text)
        {
            foreach (string line in text.Split('\n'))
            {
                int i = line.IndexOf('=');
                if (i > 0)
                {
                    m_Texts[line.Substring(0, i)] = line.Substring(i + 1).TrimEnd('\r').Replace("\\n", "\n");
                }
            }
        }
    }
}
