using System;

namespace SystemSettings
{
    /// <summary>
    /// The player's settings: language ("zh-tw", "en", "jp"), volumes 0-1, shake 0 (off), 1 (light)
    /// or 2 (strong).
    /// </summary>
    public class SettingData
    {
        public static readonly SettingData instance = new SettingData();

        public string language;
        public float sfxVolume;
        public float musicVolume;
        public float sensitivity;
        public int shake;

        /// <summary>
        /// Called after a new language's texts are loaded.
        /// </summary>
        public Action onLanguageUpdate;
    }
}
