// Stand-in for the studio's multiplayer room service (MultiplayerNetwork, in the ZalladexConnection
// namespace that its caller imports). ListRoom answers the rooms kept in the game server's data
// (ServerData.json "Rooms") that match the asked room types, time limits and modes, as
// {"rooms":[{host, roomType, timeLimit, mode, n1..n4}]}. When the server is unreachable
// (GAME_SERVER_OFFLINE=1) it answers {"error":"network error"} with no rooms.
using System;
using SimpleJSON;
using ZallaDexLogin;

namespace ZalladexConnection
{
    public class MultiplayerNetwork
    {
        public static readonly MultiplayerNetwork instance = new MultiplayerNetwork();

        /// <summary>Each filter is a comma-separated list of the values asked for, e.g. "11,12,13".</summary>
        public void ListRoom(string roomTypes, string timeLimits, string modes, Action<JSONClass> callback)
        {
            JSONClass answer = new JSONClass();
            if (GameServer.Offline)
            {
                answer["error"] = GameServer.NetworkError;
                callback(answer);
                return;
            }
            JSONArray rooms = new JSONArray();
            JSONNode all = GameServer.s_Data["Rooms"];
            for (int i = 0; i < all.Count; i++)
            {
                if (Array.IndexOf(roomTypes.Split(','), all[i]["roomType"].Value) >= 0
                    && Array.IndexOf(timeLimits.Split(','), all[i]["timeLimit"].Value) >= 0
                    && Array.IndexOf(modes.Split(','), all[i]["mode"].Value) >= 0)
                {
                    rooms.Add(JSONNode.Parse(all[i].ToString()));
                }
            }
            answer["rooms"] = rooms;
            callback(answer);
        }
    }
}
