// Stand-in for the studio's game server and its sign-in (ZallaDexLogin.GameServer). One server in
// this process keeps the accounts in GameServer.json in the data folder
// (Application.persistentDataPath). Its first content (currencies, starting stats, check-in
// rewards, exchange rates, trophies, daily missions, the welcome mail, rooms, leaderboards and the
// language texts) comes from ServerData.json beside this assembly. Every call works on that state,
// refreshes the copies the game reads (playerInfo, playerStats, ItemList, Achieve, DailyDone,
// Trophy, Daily, Mail, FriendList, BuildList) and answers through its callback before it returns.
// Setting: GAME_SERVER_OFFLINE=1 makes the server unreachable, so every call answers
// "network error" (Internetconnection, which has no error to give, then does not call on).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using SimpleJSON;
using UnityEngine;

namespace ZallaDexLogin
{
    public static class GameServer
    {
        public const string NetworkError = "network error";

        public static PlayerInfo playerInfo = new PlayerInfo();
        public static JSONClass playerStats = new JSONClass();
        public static JSONClass ItemList = new JSONClass();
        public static JSONClass Achieve = new JSONClass();
        public static JSONClass DailyDone = new JSONClass();
        public static Trophy[] Trophy;
        public static DailyMission[] Daily;
        public static Reward[] CheckinList;
        public static Exchange[] ExchangeRate;
        public static MailEntry[] Mail = new MailEntry[0];
        public static Friend[] FriendList = new Friend[0];
        public static Build[] BuildList = new Build[0];
        public static Texture2D ProfilePic;
        public static DateTime loginTime;

        internal static JSONNode s_Data;
        internal static string s_PKey;
        static JSONClass s_State;
        static JSONClass s_Account;
        static string s_Lang = "en";
        static string s_Game;
        static string s_Version;
        // The start's wall clock in whole seconds, as the game keeps times (DateTime.ToString), so
        // a time the game stores and reads back keeps its distance to the engine's clock. Game
        // time runs faster than the wall clock, so LoadState moves it on past the last time the
        // state kept ("clock"): the server's time never goes back across starts.
        static DateTime s_Start = DateTime.Today.AddSeconds(Math.Floor(DateTime.Now.TimeOfDay.TotalSeconds) - Time.realtimeSinceStartup);

        static GameServer()
        {
            s_Data = JSONNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "ZallaDexLogin", "ServerData.json")));
            JSONNode list = s_Data["CheckinList"];
            CheckinList = new Reward[list.Count];
            for (int i = 0; i < list.Count; i++)
            {
                CheckinList[i] = Reward.Read(list[i]);
            }
            list = s_Data["ExchangeRate"];
            ExchangeRate = new Exchange[list.Count];
            for (int i = 0; i < list.Count; i++)
            {
                ExchangeRate[i] = new Exchange();
                ExchangeRate[i].readme = list[i]["readme"].Value;
                ExchangeRate[i].item = list[i]["item"].Value;
                ExchangeRate[i].pay = list[i]["pay"].AsInt;
            }
            list = s_Data["Trophy"];
            Trophy = new Trophy[list.Count];
            for (int i = 0; i < list.Count; i++)
            {
                Trophy[i] = ReadTrophy(new Trophy(), list[i], "Achieve");
            }
            list = s_Data["Daily"];
            Daily = new DailyMission[list.Count];
            for (int i = 0; i < list.Count; i++)
            {
                Daily[i] = (DailyMission)ReadTrophy(new DailyMission(), list[i], "DailyDone");
            }
        }

        static Trophy ReadTrophy(Trophy trophy, JSONNode json, string table)
        {
            trophy.TrophyName = json["TrophyName"].Value;
            trophy.reward = Reward.Read(json["reward"]);
            trophy.m_Stat = json["stat"].Value;
            trophy.m_Goal = json["goal"].AsDouble;
            trophy.m_Table = json["table"].Value.Length > 0 ? json["table"].Value : table;
            return trophy;
        }

        /// <summary>The start's wall clock plus the engine's time since then.</summary>
        public static DateTime ServerTime
        {
            get { return s_Start.AddSeconds(Time.realtimeSinceStartup); }
        }

        static string Today { get { return ServerTime.ToString("yyyy-MM-dd"); } }
        static string Stamp { get { return ServerTime.ToString("yyyy-MM-dd HH:mm:ss"); } }
        static string StatePath { get { return Path.Combine(Application.persistentDataPath, "GameServer.json"); } }

        internal static bool Offline
        {
            get { return Environment.GetEnvironmentVariable("GAME_SERVER_OFFLINE") == "1"; }
        }

        /// <summary>
        /// The error a call gets when the server cannot serve it, or null. A call on an account first
        /// begins the server day if it is a new one.
        /// </summary>
        static string Unreachable(bool i_Account)
        {
            if (Offline) return NetworkError;
            if (!i_Account) return null;
            if (s_Account == null) return "not signed in";
            NewDay();
            return null;
        }

        static bool Failed(string error, ZallaDexProfileCallback callback)
        {
            if (error != null) callback(error, null);
            return error != null;
        }

        static bool Failed(string error, ZallaDexJSONCallback callback)
        {
            if (error != null) callback(error, null);
            return error != null;
        }

        #region Sign-in
        /// <summary>Makes a new guest account and signs it in; the message is its pid.</summary>
        public static void loginGuest(ZallaDexProfileCallback callback)
        {
            if (Failed(Unreachable(false), callback)) return;
            LoadState();
            int id = Math.Max(s_State["nextId"].AsInt, 100001);
            s_State["nextId"].AsInt = id + 1;
            JSONClass account = new JSONClass();
            account["id"].AsInt = id;
            account["pid"] = id.ToString();
            string pass = string.Empty;
            for (int i = 0; i < 8; i++)
            {
                pass += "abcdefghjkmnpqrstuvwxyz23456789"[UnityEngine.Random.Range(0, 31)];
            }
            account["pass"] = pass;
            account["fbID"] = string.Empty;
            account["googleID"] = string.Empty;
            account["build"] = Stamp;
            account["playerStats"] = Copy(s_Data["playerStats"]);
            account["playerStats"]["pid"] = id.ToString();
            account["ItemList"] = new JSONClass();
            account["Achieve"] = new JSONClass();
            account["trophyCollected"] = new JSONClass();
            account["FriendList"] = new JSONArray();
            account["QnA"] = new JSONArray();
            JSONClass welcome = Copy(s_Data["WelcomeMail"]);
            welcome["mid"].AsInt = 1;
            welcome["date"] = Stamp;
            JSONArray mails = new JSONArray();
            mails.Add(welcome);
            account["Mail"] = mails;
            s_State["accounts"][id.ToString()] = account;
            SignIn(account, callback);
        }

        /// <summary>Signs in a stored account by its pid (or id) and password; the message is its pid.</summary>
        public static void login(string pid, string pass, ZallaDexProfileCallback callback)
        {
            if (Failed(Unreachable(false), callback)) return;
            LoadState();
            JSONClass account = s_State["accounts"][pid] as JSONClass;
            if (account == null || account["pass"].Value != pass)
            {
                callback("wrong ID or password", null);
                return;
            }
            SignIn(account, callback);
        }

        static void SignIn(JSONClass account, ZallaDexProfileCallback callback)
        {
            s_Account = account;
            loginTime = ServerTime;
            NewDay();
            Commit();
            playerStats = Copy(account["playerStats"]);
            callback(null, playerInfo.pid);
        }

        /// <summary>Ends the session; the next call on an account needs a new sign-in.</summary>
        public static void Release()
        {
            s_Account = null;
            s_State = null;
        }

        public static void setGame(string gameId, string version)
        {
            s_Game = gameId;
            s_Version = version;
        }

        /// <summary>Fetches a new session key for the TCP connection.</summary>
        public static void updatePKey(ZallaDexProfileCallback callback)
        {
            if (Failed(Unreachable(false), callback)) return;
            s_PKey = Guid.NewGuid().ToString("N");
            callback(null, s_PKey);
        }
        #endregion

        #region State
        static void LoadState()
        {
            s_State = File.Exists(StatePath) ? (JSONClass)JSONNode.Parse(File.ReadAllText(StatePath)) : new JSONClass();
            if (!(s_State["accounts"] is JSONClass)) s_State["accounts"] = new JSONClass();
            DateTime clock;
            if (DateTime.TryParseExact(s_State["clock"].Value, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out clock) && clock > ServerTime)
                s_Start = s_Start.AddSeconds(Math.Ceiling((clock - ServerTime).TotalSeconds));
        }

        static JSONClass Copy(JSONNode json)
        {
            return json is JSONClass ? (JSONClass)JSONNode.Parse(json.ToString()) : new JSONClass();
        }

        /// <summary>
        /// A new server day clears the daily counts and collections; a missed day or a finished
        /// calendar starts the check-in row again.
        /// </summary>
        static void NewDay()
        {
            if (s_Account["dailyDate"].Value == Today) return;
            s_Account["dailyDate"] = Today;
            s_Account["DailyDone"] = new JSONClass();
            s_Account["dailyCollected"] = new JSONClass();
            if (s_Account["lastCheckin"].Value != ServerTime.AddDays(-1).ToString("yyyy-MM-dd") || s_Account["checkinRow"].AsInt >= CheckinList.Length)
            {
                s_Account["checkinRow"].AsInt = 0;
            }
        }

        /// <summary>
        /// Writes the state and refreshes what the game reads from the signed-in account; the
        /// stats only where an answer carries them (sign-in, reports, a stat's query), as the game
        /// sets some there itself (HeroReincarnGO's pstate) for its next report.
        /// </summary>
        static void Commit()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            s_State["clock"] = Stamp;
            File.WriteAllText(StatePath, s_State.ToString());

            JSONClass a = s_Account;
            PlayerInfo info = new PlayerInfo();
            info.id = a["id"].AsInt;
            info.pid = a["pid"].Value;
            info.pass = a["pass"].Value;
            info.fbID = a["fbID"].Value;
            info.googleID = a["googleID"].Value;
            info.checkinRow = a["checkinRow"].AsInt;
            info.checkinTotal = a["checkinTotal"].AsInt;
            info.canCheckin = a["lastCheckin"].Value != Today;
            playerInfo = info;
            Achieve = Copy(a["Achieve"]);
            DailyDone = Copy(a["DailyDone"]);
            ItemList = Copy(a["ItemList"]);

            foreach (Trophy trophy in Trophy)
            {
                trophy.achieved = Count(trophy) >= trophy.m_Goal;
                trophy.collected = a["trophyCollected"][trophy.TrophyName].AsBool;
            }
            foreach (DailyMission daily in Daily)
            {
                daily.achieved = Count(daily) >= daily.m_Goal;
                daily.collected = a["dailyCollected"][daily.TrophyName].AsBool;
                daily.progress = Count(daily) + "/" + daily.m_Goal;
            }

            JSONNode list = a["Mail"];
            Mail = new MailEntry[list.Count];
            for (int i = 0; i < list.Count; i++)
            {
                MailEntry mail = new MailEntry();
                mail.mid = list[i]["mid"].AsInt;
                mail.senderID = list[i]["senderID"].AsInt;
                mail.sender = list[i]["sender"].Value;
                mail.subject = list[i]["subject"].Value;
                mail.message = list[i]["message"].Value;
                mail.date = list[i]["date"].Value;
                mail.url = list[i]["url"].Value;
                mail.isRead = list[i]["isRead"].AsBool;
                mail.isCollected = list[i]["isCollected"].AsBool;
                mail.reward = Reward.Read(list[i]["reward"]);
                Mail[i] = mail;
            }

            list = a["FriendList"];
            FriendList = new Friend[list.Count];
            for (int i = 0; i < list.Count; i++)
            {
                FriendList[i] = new Friend();
                FriendList[i].id = list[i].AsInt;
            }

            BuildList = new Build[] { new Build() };
            BuildList[0].cooldown = Convert.ToDateTime(a["build"].Value);
        }

        static double Count(Trophy trophy)
        {
            return s_Account[trophy.m_Table][trophy.m_Stat].AsDouble;
        }

        /// <summary>Pays a reward into the account: a currency into its stat, anything else into the items.</summary>
        static void Credit(Reward reward)
        {
            if (reward.rewardType == RewardType.currency)
            {
                JSONNode stat = s_Account["playerStats"][s_Data["Currency"][reward.rewardEnum].Value];
                stat.AsDouble = stat.AsDouble + reward.amount;
            }
            else if (reward.rewardType != RewardType.none)
            {
                JSONNode count = s_Account["ItemList"][reward.item];
                count.AsInt = count.AsInt + reward.amount;
            }
        }
        #endregion

        #region Saves
        public static void downloadSave(ZallaDexProfileCallback callback)
        {
            SendSave("save", callback);
        }

        public static void DownLoadOldSave(ZallaDexProfileCallback callback)
        {
            SendSave("oldSave", callback);
        }

        /// <summary>The message is the save text, or null when there is none.</summary>
        static void SendSave(string field, ZallaDexProfileCallback callback)
        {
            if (Failed(Unreachable(true), callback)) return;
            string save = s_Account[field].Value;
            callback(null, save.Length > 0 ? save : null);
        }

        /// <summary>Keeps the save and the one before it.</summary>
        public static void uploadSave(string save, ZallaDexProfileCallback callback, bool mustSave)
        {
            if (Failed(Unreachable(true), callback)) return;
            s_Account["oldSave"] = s_Account["save"].Value;
            s_Account["save"] = save;
            Commit();
            callback(null, "saved");
        }
        #endregion

        #region Stats, items and reports
        /// <summary>The message is the stat's new value; spending more than is held answers an error.</summary>
        public static void statsQuery(StatsQuery query, ZallaDexProfileCallback callback)
        {
            if (Failed(Unreachable(true), callback)) return;
            JSONNode stat = s_Account["playerStats"][query.stat];
            double value = stat.AsDouble;
            if (query.action == StatsAction.spend && value < query.value)
            {
                callback("not enough " + query.stat, null);
                return;
            }
            stat.AsDouble = query.action == StatsAction.set ? query.value : query.action == StatsAction.earn ? value + query.value : value - query.value;
            Commit();
            playerStats[query.stat] = stat.Value;
            callback(null, playerStats[query.stat].Value);
        }

        /// <summary>
        /// buy pays the item's exchange rate in gems ("Invalid result length0" when the gems are
        /// short); use takes items held and answers an error when there are not enough. The message is
        /// the count held.
        /// </summary>
        public static void itemQuery(ItemQuery query, ZallaDexProfileCallback callback)
        {
            if (Failed(Unreachable(true), callback)) return;
            JSONNode count = s_Account["ItemList"][query.item];
            int held = count.AsInt;
            if (query.action == ItemAction.use)
            {
                if (held < query.amount)
                {
                    callback("item not held", null);
                    return;
                }
                count.AsInt = held - query.amount;
            }
            else
            {
                Exchange rate = Array.Find(ExchangeRate, x => x.item == query.item);
                double price = rate == null ? 0 : rate.pay * query.amount;
                JSONNode gem = s_Account["playerStats"]["gem"];
                if (gem.AsDouble < price)
                {
                    callback("Invalid result length0", null);
                    return;
                }
                gem.AsDouble = gem.AsDouble - price;
                count.AsInt = held + query.amount;
            }
            Commit();
            callback(null, ItemList[query.item].Value);
        }

        /// <summary>
        /// Plain values are stored as stats. An entry with updateSetting stores dataValue in the stat
        /// of its name; with achieve it stores dataValueAchieve in Achieve (cmp keeps the larger),
        /// with dailyDone dataValueDaily in DailyDone; inc adds the values instead. The answer is the
        /// stats.
        /// </summary>
        public static void reportBattle(JSONClass report, ZallaDexJSONCallback callback)
        {
            if (Failed(Unreachable(true), callback)) return;
            foreach (KeyValuePair<string, JSONNode> entry in report)
            {
                JSONNode data = entry.Value;
                if (!(data is JSONClass))
                {
                    // pstate 0 is every report but a ranked rebirth's: an entered ranking stays.
                    if (entry.Key == "pstate" && data.AsInt == 0) continue;
                    s_Account["playerStats"][entry.Key] = JSONNode.Parse(data.ToString());
                    continue;
                }
                bool inc = data["inc"].AsBool;
                if (data["updateSetting"].AsBool) Store("playerStats", entry.Key, data["dataValue"].AsDouble, inc, false);
                if (data["achieve"].Value.Length > 0) Store("Achieve", entry.Key, data["dataValueAchieve"].AsDouble, inc, data["cmp"].AsBool);
                if (data["dailyDone"].Value.Length > 0) Store("DailyDone", entry.Key, data["dataValueDaily"].AsDouble, inc, false);
            }
            Commit();
            playerStats = Copy(s_Account["playerStats"]);
            callback(null, Copy(playerStats));
        }

        static void Store(string table, string key, double value, bool inc, bool keepLarger)
        {
            JSONNode stat = s_Account[table][key];
            double old = stat.AsDouble;
            stat.AsDouble = inc ? old + value : keepLarger ? Math.Max(old, value) : value;
        }

        /// <summary>Answers {"getGem": n}, n from 1 to 10, and credits the gems.</summary>
        public static void adGetGem(ZallaDexJSONCallback callback)
        {
            if (Failed(Unreachable(true), callback)) return;
            int gem = UnityEngine.Random.Range(1, 11);
            JSONNode stat = s_Account["playerStats"]["gem"];
            stat.AsDouble = stat.AsDouble + gem;
            Commit();
            JSONClass answer = new JSONClass();
            answer["getGem"].AsInt = gem;
            callback(null, answer);
        }
        #endregion

        #region Check-in, trophies and daily missions
        /// <summary>Once a server day: the row and total go up and that day's reward is paid.</summary>
        public static void checkIn(ZallaDexProfileCallback callback)
        {
            if (Failed(Unreachable(true), callback)) return;
            if (s_Account["lastCheckin"].Value == Today)
            {
                callback("already checked in today", null);
                return;
            }
            int row = s_Account["checkinRow"].AsInt + 1;
            s_Account["checkinRow"].AsInt = row;
            s_Account["checkinTotal"].AsInt = s_Account["checkinTotal"].AsInt + 1;
            s_Account["lastCheckin"] = Today;
            Credit(CheckinList[row - 1]);
            Commit();
            callback(null, row.ToString());
        }

        public static void trophyQuery(string trophyName, ZallaDexProfileCallback callback)
        {
            Collect(Trophy, "trophyCollected", trophyName, callback);
        }

        public static void dailyQuery(string missionName, ZallaDexProfileCallback callback)
        {
            Collect(Daily, "dailyCollected", missionName, callback);
        }

        /// <summary>Marks an achieved trophy or mission collected and pays its reward.</summary>
        static void Collect(Trophy[] list, string table, string name, ZallaDexProfileCallback callback)
        {
            if (Failed(Unreachable(true), callback)) return;
            Trophy trophy = Array.Find(list, x => x.TrophyName == name);
            string error = trophy == null ? "no such mission" : Count(trophy) < trophy.m_Goal ? "not achieved" : s_Account[table][name].AsBool ? "already collected" : null;
            if (Failed(error, callback)) return;
            s_Account[table][name].AsBool = true;
            Credit(trophy.reward);
            Commit();
            callback(null, name);
        }

        public static void achieveQuery(ZallaDexProfileCallback callback)
        {
            if (Failed(Unreachable(true), callback)) return;
            Commit();
            callback(null, Achieve.ToString());
        }

        public static void dailyDoneQuery(ZallaDexProfileCallback callback)
        {
            if (Failed(Unreachable(true), callback)) return;
            Commit();
            callback(null, DailyDone.ToString());
        }
        #endregion

        #region Mail
        /// <summary>Refreshes Mail; the message is the number of mails.</summary>
        public static void getMail(ZallaDexProfileCallback callback)
        {
            if (Failed(Unreachable(true), callback)) return;
            Commit();
            callback(null, Mail.Length.ToString());
        }

        /// <summary>Reads, collects (pays the attachment once) or deletes the mail with that mid.</summary>
        public static void updateMail(int mid, MailAction action, ZallaDexProfileCallback callback)
        {
            if (Failed(Unreachable(true), callback)) return;
            JSONNode list = s_Account["Mail"];
            int index = -1;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i]["mid"].AsInt == mid) index = i;
            }
            if (index < 0)
            {
                callback("no such mail", null);
                return;
            }
            JSONNode mail = list[index];
            if (action == MailAction.CollectAttachment && (mail["reward"]["rewardType"].AsInt < 0 || mail["isCollected"].AsBool))
            {
                callback("nothing to collect", null);
                return;
            }
            if (action == MailAction.Delete)
            {
                JSONArray kept = new JSONArray();
                for (int i = 0; i < list.Count; i++)
                {
                    if (i != index) kept.Add(list[i]);
                }
                s_Account["Mail"] = kept;
            }
            else
            {
                mail["isRead"].AsBool = true;
                if (action == MailAction.CollectAttachment)
                {
                    mail["isCollected"].AsBool = true;
                    Credit(Reward.Read(mail["reward"]));
                }
            }
            Commit();
            callback(null, mid.ToString());
        }
        #endregion

        #region Players
        /// <summary>The message is a JSON array of {pid, value}, highest first, over all accounts.</summary>
        public static void retreiveLeaderboard(string board, ZallaDexProfileCallback callback)
        {
            if (Failed(Unreachable(true), callback)) return;
            string stat = s_Data["Leaderboards"][board].Value;
            if (stat.Length == 0)
            {
                callback("no such leaderboard", null);
                return;
            }
            List<JSONClass> rows = new List<JSONClass>();
            foreach (KeyValuePair<string, JSONNode> account in (JSONClass)s_State["accounts"])
            {
                JSONClass row = new JSONClass();
                row["pid"] = account.Value["pid"].Value;
                row["value"].AsDouble = account.Value["playerStats"][stat].AsDouble;
                rows.Add(row);
            }
            rows.Sort((x, y) => y["value"].AsDouble.CompareTo(x["value"].AsDouble));
            JSONArray answer = new JSONArray();
            foreach (JSONClass row in rows)
            {
                answer.Add(row);
            }
            callback(null, answer.ToString());
        }

        /// <summary>add puts the player with that id on the friend list.</summary>
        public static void friendQuery(FriendAction action, string target, ZallaDexProfileCallback callback)
        {
            if (Failed(Unreachable(true), callback)) return;
            int id;
            if (!int.TryParse(target, out id))
            {
                callback("no such player", null);
                return;
            }
            if (!Array.Exists(FriendList, x => x.id == id))
            {
                s_Account["FriendList"].AsArray.Add(id.ToString());
            }
            Commit();
            callback(null, target);
        }

        /// <summary>Links the account to a Facebook ID; the message is that ID.</summary>
        public static void bindFB(ZallaDexProfileCallback callback)
        {
            Bind("fbID", "fb", callback);
        }

        /// <summary>Links the account to a Google ID; the message is that ID.</summary>
        public static void bindG(ZallaDexProfileCallback callback)
        {
            Bind("googleID", "g", callback);
        }

        static void Bind(string field, string prefix, ZallaDexProfileCallback callback)
        {
            if (Failed(Unreachable(true), callback)) return;
            s_Account[field] = prefix + s_Account["id"].Value;
            Commit();
            callback(null, s_Account[field].Value);
        }

        /// <summary>Prints what would be shared.</summary>
        public static void shareToFB(string link, string title, string caption, string description, string pictureUrl)
        {
            Debug.Log("shareToFB: " + link + " | " + title + " | " + caption + " | " + description + " | " + pictureUrl);
        }

        /// <summary>Keeps the question with the account.</summary>
        public static void sendQnA(string text, ZallaDexProfileCallback callback)
        {
            if (Failed(Unreachable(true), callback)) return;
            JSONClass question = new JSONClass();
            question["date"] = Stamp;
            question["text"] = text;
            s_Account["QnA"].AsArray.Add(question);
            Commit();
            callback(null, "sent");
        }
        #endregion

        #region Language and time
        public static void SetLang(string lang)
        {
            s_Lang = lang;
        }

        /// <summary>
        /// The texts of the language set by SetLang, one "key=value" a line; a newline inside a value
        /// is written as \n.
        /// </summary>
        public static void getLanguage(ZallaDexProfileCallback callback)
        {
            if (Failed(Unreachable(false), callback)) return;
            int index = -1;
            for (int i = 0; i < s_Data["Languages"].Count; i++)
            {
                if (s_Data["Languages"][i].Value == s_Lang) index = i;
            }
            if (index < 0)
            {
                callback("no texts for " + s_Lang, null);
                return;
            }
            StringBuilder texts = new StringBuilder();
            foreach (KeyValuePair<string, JSONNode> text in (JSONClass)s_Data["Texts"])
            {
                string value = text.Value is JSONArray ? text.Value[index].Value : text.Value.Value;
                texts.Append(text.Key).Append('=').Append(value.Replace("\n", "\\n")).Append('\n');
            }
            callback(null, texts.ToString());
        }

        /// <summary>The message is ServerTime as "yyyy-MM-dd HH:mm:ss".</summary>
        public static void LoadServerTime(ZallaDexProfileCallback callback)
        {
            if (Failed(Unreachable(false), callback)) return;
            callback(null, Stamp);
        }

        public static void Internetconnection(Action onConnected)
        {
            if (Offline) Debug.Log("GameServer: " + NetworkError);
            else onConnected();
        }
        #endregion
    }
}
