// Stand-in for the studio's mahjong game controller (MjGameControl), which the Mj screens hand on
// to. The mahjong game is not part of this project: what it is asked is kept and printed.
using SimpleJSON;
using UnityEngine;

public class MjGameControl : MonoBehaviour
{
    public static MjGameControl instance;
    public static GameMode GameMode;
    public static int host;

    public UIAtlas[] UIAtlases;
    public UIAtlas[] MJAtlases;

    public JSONClass m_JoinedRoom;

    void Awake()
    {
        instance = this;
    }

    public static void PrepareMultiplayer(GameMode mode)
    {
        GameMode = mode;
        Debug.Log("[Mahjong] prepare multiplayer: " + mode);
    }

    public void JoinGame(JSONClass room)
    {
        m_JoinedRoom = room;
        Debug.Log("[Mahjong] join room " + room + " (host " + host + ", " + GameMode + ", plus " + MainHall.MjTitleUIPlus + ")");
    }

    public void StartGame()
    {
        Debug.Log("[Mahjong] start " + GameMode + " (godMode " + MainHall.godMode + ", extraStage " + MainHall.extraStage + ", eStageDiff " + MainHall.eStageDiff + ")");
    }
}
