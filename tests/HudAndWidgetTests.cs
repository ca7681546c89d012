using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Play;
using SimpleJSON;
using UnityEngine;
using Xunit;
using ZallaDexLogin;

/// <summary>Statistics, the HUD and the session, profile and friends, the mahjong rooms, the
/// offerwall and the small widgets.</summary>
public class HudAndWidgetTests : GameTest
{
    /// <summary>What the game prints (its log and the device calls) while the commands run.</summary>
    static string Printed(params string[] commands)
    {
        TextWriter console = Console.Out;
        var w = new StringWriter();
        Console.SetOut(w);
        UnityEngine.Debug.Quiet = false;
        try
        {
            foreach (string c in commands)
            {
                Host.Run(c);
                Assert.Empty(Engine.Errors);
            }
        }
        finally
        {
            Console.SetOut(console);
            UnityEngine.Debug.Quiet = true;
        }
        return w.ToString();
    }

    static List<UM_NotificationController.LocalNotification> Notifications
    {
        get { return SA_Singleton<UM_NotificationController>.Instance.m_Scheduled; }
    }

    static T The<T>() where T : Component
    {
        return Scene.All().Select(g => g.GetComponent<T>()).First(c => c != null);
    }

    // ---- 25: statistics ----
    [Fact]
    public void StatisticsShowTheRunAndShareIt()
    {
        NewPlayer();
        Run("tap 40", "click statisticsBtn");
        Assert.InRange(int.Parse(Label("AllStatistics/m_TouchCount")), 35, 40);    // a tap or so falls between two monsters
        Assert.Equal("1", Label("AllStatistics/m_KillBakemonoCount"));
        Assert.Equal("No rebirth yet", Label("AllStatistics/m_ReincarnLastTime"));
        Assert.Contains("| My hero | Come tap with me! | Level:1,Pets:0,Tap damage:1 |", Printed("click AllStatistics/shareBtn"));
    }

    [Fact]
    public void StatisticsAreTakenWhenThePanelOpens()
    {
        NewPlayer();
        Run("click statisticsBtn", "tap 3");
        Assert.Equal("0", Label("AllStatistics/m_TouchCount"));
        PXSave.instance.LastTransTime = GameServer.ServerTime.AddMinutes(-(26 * 60 + 5.5));    // a rebirth 1 d 2 h 5 min ago
        Run("click AllStatistics/closeBtn", "click statisticsBtn");
        Assert.Equal("3", Label("AllStatistics/m_TouchCount"));
        Assert.Equal("1d 2h 5m", Label("AllStatistics/m_ReincarnLastTime"));
    }

    // ---- 26: HUD and session ----
    [Fact]
    public void HudShowsTheCurrenciesRemindsThePlayerAndLogsOut()
    {
        NewPlayer();
        Assert.Equal("Your heroes miss you. Come back!", Notifications.Single().Message);
        Assert.InRange(Notifications.Single().Seconds, 21500, 21600);      // 6 h after the account was made
        Run("tap 40", "wait 1");
        Assert.Equal(ACValue.instance.SetString(PXSave.instance.coin), Label("PXHUD/m_CoinValue[0]"));
        // The HUD hidden for a match while an update waits, then shown again on the way back.
        PXSave.earnCurrency(InGameCurrency.gem, 7);
        PXHUD.instance.SetActive(false);
        PXHUD.instance.ReturnToMenu();
        Run("wait 1");
        Assert.Equal("7", Label("PXHUD/m_GemValue[0]"));
        Run("wait 30");                                                     // the battle report
        Assert.Equal(259200, Notifications.Single().Seconds);              // the offline coins are full in 72 h
        Run("click logoutBtn");
        Assert.Equal("Log out? A guest account needs its ID and password to come back.", Label("ConfirmationWindow/m_Text"));
        Run("click ConfirmationWindow/Yes", "wait 1");
        Assert.Equal("New Account", Label("PXInit/idLabel"));
        Assert.False(PlayerPrefs.HasKey("log"));
        Assert.False(PlayerPrefs.HasKey("data"));
    }

    [Fact]
    public void LogoutDeclinedKeepsTheGameAndABoundPlayerIsAskedPlainly()
    {
        NewPlayer();
        Run("click profileBtn", "click fbBindButton", "wait 5", "click logoutBtn");
        Assert.Equal("Log out?", Label("ConfirmationWindow/m_Text"));
        Run("click ConfirmationWindow/No", "wait 1");
        Assert.Null(Host.Find("ConfirmationWindow/m_Text"));
        Assert.True(Host.Find("PXHUD").activeSelf);
        Assert.True(PlayerPrefs.HasKey("log"));
    }

    /// <summary>The game loses the focus, the device's clock moves on, and the focus comes back.
    /// PXHUD times the absence by DateTime.Now, which nothing here can move, so the moment it
    /// noted is set back by the time away.</summary>
    void Away(double minutes)
    {
        PXHUD hud = Host.Find("PXHUD").GetComponent<PXHUD>();
        Run("focus off");
        FieldInfo since = typeof(PXHUD).GetField("suspendTime", BindingFlags.NonPublic | BindingFlags.Instance);
        since.SetValue(hud, ((DateTime)since.GetValue(hud)).AddMinutes(-minutes));
        Time.Sleep((float)minutes * 60);
        Run("focus on", "wait 1");
    }

    [Fact]
    public void ComingBackAfterMoreThanFifteenMinutesReloadsTheGame()
    {
        NewPlayer();
        Away(14.9);
        Assert.True(Host.Find("PXHUD").activeSelf);
        Away(15.1);
        Assert.Null(Host.Find("PXHUD"));
        Assert.Equal("ID: " + GameServer.playerInfo.pid, Label("PXInit/idLabel"));
    }

    [Fact]
    public void AComeBackReminderPastItsSixHoursComesInHalfAnHour()
    {
        NewPlayer();
        Time.Sleep(7 * 3600);
        Start();
        Run("wait 1", "click loginBtn", "wait 3");
        Assert.Equal("Your heroes miss you. Come back!", Notifications.Single().Message);
        Assert.Equal(1800, Notifications.Single().Seconds);
    }

    // ---- 27: profile, friends and trophies ----
    [Fact]
    public void ProfileShowsTheAccountBindsItAndTheTrophyPanelCountsDailyBosses()
    {
        NewPlayer();
        Run("click profileBtn");
        Assert.Equal(GameServer.playerInfo.id.ToString(), Label("MjProfile/m_UID"));
        Assert.Equal(GameServer.playerInfo.pass, Label("MjProfile/m_PW"));
        Assert.Equal("0", Label("MjFriend/myFriends"));
        Run("click fbBindButton", "click gBindButton");
        Assert.Null(Host.Find("MjProfile/fbBindButton"));
        Assert.Null(Host.Find("MjProfile/gBindButton"));
        Assert.Equal("fb" + GameServer.playerInfo.id, GameServer.playerInfo.fbID);
        Assert.Equal("g" + GameServer.playerInfo.id, GameServer.playerInfo.googleID);

        Run("click m_TrophyBtn");
        Assert.Equal("0", Label("m_TrophyPanel/AchieveLabel"));
        // The server's record now holds three daily boss kills.
        GameServer.reportBattle((JSONClass)JSONNode.Parse("{\"KillDayBoss\":{\"achieve\":\"2\",\"dataValueAchieve\":3}}"), (e, m) => { });
        Run("click m_TrophyPanel/closeBtn", "click m_TrophyBtn");
        Assert.Equal("3", Label("m_TrophyPanel/AchieveLabel"));
    }

    [Fact]
    public void BindingWhileTheServerIsUnreachableKeepsTheButtons()
    {
        NewPlayer();
        Run("click profileBtn");
        Environment.SetEnvironmentVariable("GAME_SERVER_OFFLINE", "1");
        Run("click fbBindButton", "click gBindButton");
        Assert.NotNull(Host.Find("MjProfile/fbBindButton"));
        Assert.NotNull(Host.Find("MjProfile/gBindButton"));
        Assert.Null(Host.Find("Loading/m_Label"));
        Assert.Equal("", GameServer.playerInfo.fbID);
    }

    // ---- 28: mahjong rooms ----
    static List<GameObject> Rooms()
    {
        return Host.FindAll("MjRoomList/template(Clone)");
    }

    static string Joined()
    {
        JSONClass room = MjGameControl.instance.m_JoinedRoom;
        return room == null ? null : room["n1"].Value;
    }

    [Fact]
    public void RoomListJoinsAPublicRoomAndAddsAPrivateHostFirst()
    {
        NewPlayer();
        Run("click roomsBtn");
        List<GameObject> rooms = Rooms();
        Assert.Equal(4, rooms.Count);
        Assert.Equal("Need 3 more", rooms[0].transform.Find("playerCountLabel").GetComponent<UILabel>().text);
        Assert.Equal("Full", rooms[3].transform.Find("playerCountLabel").GetComponent<UILabel>().text);
        Run("click template(Clone) 1");
        Assert.Equal("Mika", Joined());

        Run("click template(Clone)/playersBtn 3");
        Assert.Equal("Lin", Label("showPlayer/host"));
        Assert.Equal("Hao ; Wei", Label("showPlayer/players"));
        Host.Click(rooms[2]);
        Assert.Equal("Mika", Joined());
        Assert.Equal("Add the host as a friend?", Label("ConfirmationWindow/m_Text"));
        Run("click ConfirmationWindow/Yes");
        Assert.Equal(100000002, GameServer.FriendList.Single().id);
        Assert.Null(Host.Find("Loading/m_Label"));
        Host.Click(rooms[2]);
        Assert.Equal("Lin", Joined());
        Run("click MjRoomList/closeBtn", "click profileBtn");
        Assert.Equal("1", Label("MjFriend/myFriends"));
    }

    [Fact]
    public void FullRoomsAndDeclinedHostsAreNotJoinedAndNoServerListsNoRooms()
    {
        NewPlayer();
        Run("click roomsBtn");
        Host.Click(Rooms()[3]);
        Host.Click(Rooms()[2]);
        Run("click ConfirmationWindow/No");
        Assert.Null(Joined());
        Assert.Empty(GameServer.FriendList);
        Environment.SetEnvironmentVariable("GAME_SERVER_OFFLINE", "1");
        Run("click MjRoomList/closeBtn", "click roomsBtn");
        Assert.Empty(Rooms());
        Assert.Null(Host.Find("Loading/m_Label"));
    }

    // ---- 29: offerwall ----
    [Fact]
    public void OfferwallGemsAreCreditedWithANotice()
    {
        NewPlayer();
        OfferwallButton.ReportReward(50);
        Assert.Equal("Got 50 Gems", Label("TextEffect/m_Label"));
        Run("wait 1");
        Assert.Equal(50, (int)PXSave.instance.gem);
        Assert.Equal("50", Label("PXHUD/m_GemValue[0]"));
    }

    [Fact]
    public void AnOfferwallRewardOfNoGemsIsIgnored()
    {
        NewPlayer();
        OfferwallButton.ReportReward(0);
        Run("wait 1");
        Assert.Null(Host.Find("TextEffect/m_Label"));
        Assert.Equal(0, (int)PXSave.instance.gem);
    }

    // ---- 30: small widgets ----
    [Fact]
    public void SmallWidgetsShowWhatTheyDo()
    {
        NewPlayer();
        // The link button opens its address on release and is white again.
        Assert.Contains("[OpenURL] http://www.gamestudio.example/Qrcode/p3biTap.php", Printed("click URLOpenButton"));
        Assert.Equal(Color.white, Host.Find("URLOpenButton").GetComponent<UISprite>().color);
        // On an iPhone it opens the iPhone address.
        Environment.SetEnvironmentVariable("GAME_PLATFORM", "ios");
        Assert.Contains("[OpenURL] http://www.gamestudio.example/Qrcode/p3biTapIos.php", Printed("click URLOpenButton"));

        // The tab toggle raises and enlarges its own button and lowers the other.
        Run("click ButtonSW");
        ButtonSW tab = The<ButtonSW>();
        Assert.Equal(new[] { 5, 200, 90, 3, 180, 80 }, new[] { tab.MyButton.depth, tab.MyButton.width, tab.MyButton.height, tab.SwButton.depth, tab.SwButton.width, tab.SwButton.height });
        Assert.True(tab.MyLabel.activeSelf);
        Assert.False(tab.SwLabel.activeSelf);

        // The battle map scrolls on to the next monster and stands still in a fight.
        Material map = LevelSceneBG.instance.m_NowBGT.m_MapRenderer.material;
        Assert.Equal(0f, map.mainTextureOffset.y);
        Run("tap 40");
        float moved = map.mainTextureOffset.y;
        Assert.True(moved > 0);
        Run("wait 2");
        Assert.Equal(moved, map.mainTextureOffset.y);

        // The magic ice grows, fades out, stays hidden, then grows again.
        MagicIce ice = The<MagicIce>();
        while (ice.m_State != MagicIce.State.Fade) Host.Frames(1);
        Run("wait 0.5");
        Assert.InRange(ice.m_spine.skeleton.a, 0.4f, 0.6f);
        int starts = ice.m_mecanim.Triggers.Count;
        Run("wait 1");
        Assert.Equal(MagicIce.State.Hide, ice.m_State);
        Assert.Equal(0f, ice.m_spine.skeleton.a);
        Run("wait 2");
        Assert.Equal(MagicIce.State.Growup, ice.m_State);
        Assert.Equal(starts + 1, ice.m_mecanim.Triggers.Count);

        // The gem label fades in, stays, and fades out (as flying gems show it).
        UIWidget gems = PxTapGameControl.instance.m_Clontrol.m_GemLabel;
        gems.GetComponent<UIMove>().Show();
        Run("wait 0.25");
        Assert.InRange(gems.alpha, 0.3f, 0.7f);
        Run("wait 1");
        Assert.Equal(1f, gems.alpha);
        Run("wait 5");
        Assert.True(gems.alpha < 0.01f);
        // Left at the default fly speed of 0, it fades out all the same.
        gems.GetComponent<UIMove>().flyInSpeed = 0;
        gems.GetComponent<UIMove>().Show();
        Run("wait 5");
        Assert.True(gems.alpha < 0.01f);

        // Sprite digits: right to left, spare digits hidden, one dot a group of three.
        SpriteNumber number = The<SpriteNumber>();
        number.SetNumber(1234);
        Assert.Equal("4", number.m_Number[0].spriteName);
        Assert.Equal("1", number.m_Number[3].spriteName);
        Assert.False(number.m_Number[4].gameObject.activeSelf);
        Assert.Equal(new[] { true, false }, number.m_Dot.Select(d => d.activeSelf));

        // The skill 14 effect plays once each time it is shown, and goes with it.
        Skill14 skill = The<Skill14>();
        skill.gameObject.SetActive(true);
        skill.gameObject.SetActive(false);
        Assert.False(skill.m_Obj.gameObject.activeSelf);
        skill.gameObject.SetActive(true);
        Assert.True(skill.m_Obj.gameObject.activeSelf);
        Run("wait 1.1");
        Assert.False(skill.m_Obj.gameObject.activeSelf);
    }
}
