// Stand-in for the Master Audio plug-in (DarkTonic.MasterAudio.MasterAudio): nothing is played;
// each sound and playlist change the game asks for is printed.
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public class MasterAudio
    {
        public static float MasterVolumeLevel { get; set; } = 1;
        public static float PlaylistMasterVolume { get; set; } = 1;

        public static void PlaySoundAndForget(string sType)
        {
            Debug.Log("[MasterAudio] sound: " + sType);
        }

        public static void ChangePlaylistByName(string playlistName, bool start)
        {
            Debug.Log("[MasterAudio] playlist: " + playlistName + (start ? " (start)" : ""));
        }
    }
}
