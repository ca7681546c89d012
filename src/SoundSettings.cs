using DarkTonic.MasterAudio;

namespace SystemSettings
{
    public static class SoundSettings
    {
        /// <summary>
        /// Hands the sound and music volumes of the settings to MasterAudio.
        /// </summary>
        public static void updateVolume()
        {
            MasterAudio.MasterVolumeLevel = SettingData.instance.sfxVolume;
            MasterAudio.PlaylistMasterVolume = SettingData.instance.musicVolume;
        }
    }
}
