// Stand-in for the types of the studio's game server SDK (ZallaDexLogin): the callback shapes, the
// query objects and the entries that GameServer hands to the game (rewards, trophies, daily
// missions, mail, friends, builds, exchange rates, player info).
using System;
using SimpleJSON;

namespace ZallaDexLogin
{
    /// <summary>error is null on success.</summary>
    public delegate void ZallaDexProfileCallback(string error, string message);
    /// <summary>The shape of reportBattle and adGetGem: the answer is a JSON object.</summary>
    public delegate void ZallaDexJSONCallback(string error, JSONClass message);

    public enum StatsAction { earn, spend, set }
    public enum ItemAction { buy, use }
    public enum MailAction { SetRead, CollectAttachment, Delete }
    public enum FriendAction { add }
    /// <summary>none marks a mail without attachment.</summary>
    public enum RewardType { none = -1, currency = 0, item = 1, pet = 2 }

    public class StatsQuery
    {
        public StatsAction action;
        public string stat;
        public double value;

        public StatsQuery(StatsAction i_Action, string i_Stat, double i_Value)
        {
            action = i_Action;
            stat = i_Stat;
            value = i_Value;
        }
    }

    public class ItemQuery
    {
        public ItemAction action;
        public string item;
        public int amount;

        public ItemQuery(ItemAction i_Action, string i_Item, int i_Amount)
        {
            action = i_Action;
            item = i_Item;
            amount = i_Amount;
        }
    }

    /// <summary>rewardEnum indexes the currencies when rewardType is currency; item is an item id.</summary>
    public class Reward
    {
        public RewardType rewardType;
        public int rewardEnum;
        public string item;
        public int amount;

        internal static Reward Read(JSONNode json)
        {
            Reward reward = new Reward();
            reward.rewardType = (RewardType)json["rewardType"].AsInt;
            reward.rewardEnum = json["rewardEnum"].AsInt;
            reward.item = json["item"].Value;
            reward.amount = json["amount"].AsInt;
            return reward;
        }
    }

    /// <summary>
    /// Made once from the server data; sign-in and every answer update the same objects, because the
    /// game filters the lists once and keeps the entries.
    /// </summary>
    public class Trophy
    {
        public string TrophyName;
        public bool achieved;
        public bool collected;
        public Reward reward;

        // What the server counts: the stat, its goal, and the table it is kept in.
        internal string m_Stat;
        internal double m_Goal;
        internal string m_Table;
    }

    public class DailyMission : Trophy
    {
        public string progress;
    }

    public class MailEntry
    {
        public int mid;
        public int senderID;
        public string sender;
        public string subject;
        public string message;
        public string date;
        public string url;
        public bool isRead;
        public bool isCollected;
        public Reward reward;
    }

    public class Friend
    {
        public int id;
    }

    public class Build
    {
        public DateTime cooldown;
    }

    public class Exchange
    {
        public string readme;
        public string item;
        public int pay;
    }

    public class PlayerInfo
    {
        public int id;
        public string pid = string.Empty;
        public string pass = string.Empty;
        public string fbID = string.Empty;
        public string googleID = string.Empty;
        public int checkinRow;
        public int checkinTotal;
        public bool canCheckin;
    }
}
