using System;
using System.IO;
using Play;
using SimpleJSON;
using UnityEngine;
using Xunit;
using Server = ZallaDexLogin.GameServer;

/// <summary>Check-in, mail, trophies and VIP, the flying reward, offline coins, saving,
/// settings, and rebirth with ranking.</summary>
public class DailyAndSaveTests : GameTest
{
    /// <summary>Runs the commands as the base does; each click must find its one object.</summary>
    new string Run(params string[] commands)
    {
        string printed = base.Run(commands);
        Assert.DoesNotContain("active object", printed);
        return printed;
    }

    /// <summary>The program started again after that long away, signing in the stored account.</summary>
    void Return(double awaySeconds = 0)
    {
        Time.Sleep((float)awaySeconds);
        Start();
        Run("wait 1", "click loginBtn", "wait 8");
    }

    /// <summary>The server's copy of the signed-in account, changed between two runs as the
    /// studio's server would change it.</summary>
    void ServerAccount(Action<JSONNode> change)
    {
        string path = Path.Combine(Data, "GameServer.json");
        JSONNode state = JSONNode.Parse(File.ReadAllText(path));
        change(state["accounts"][Server.playerInfo.pid]);
        File.WriteAllText(path, state.ToString());
    }

    static bool Shown(string path)
    {
        return Host.Find(path) != null;
    }

    static JSONNode Json(string quoted)
    {
        return JSONNode.Parse(quoted.Replace('\'', '"'));
    }

    static bool Ticked(int day)
    {
        return Host.Find("checkinPanel/buttons[" + day + "]/tick").GetComponent<UISprite>().enabled;
    }

    const string NoServer = "Connection problem. Please restart the game.";

    /// <summary>Runs the commands while the server is unreachable; they leave the screen free.</summary>
    void Offline(params string[] commands)
    {
        Environment.SetEnvironmentVariable("GAME_SERVER_OFFLINE", "1");
        Run(commands);
        Environment.SetEnvironmentVariable("GAME_SERVER_OFFLINE", null);
        Assert.False(Shown("Loading/m_Label"));
    }

    /// <summary>A value of the local copy of the save.</summary>
    static string Saved(string key)
    {
        return JSONNode.Parse(PlayerPrefs.GetString("data"))[key].Value;
    }

    [Fact]
    public void CheckinPaysTodayOnceAndTheNextDayAdvances()
    {
        Start();
        Run("wait 1", "click newAccountBtn", "wait 2", "click passPanel/closeBtn", "wait 1");
        // The calendar opens on the first day and pays day 1's 1,000 coins.
        Assert.Equal("Got 1,000 Coins", Label("TextEffect/m_Label"));
        Assert.Equal(1000, (double)PXSave.instance.coin);
        Assert.True(Ticked(0));
        Assert.False(Ticked(1));
        Assert.Equal("x5", Label("checkinPanel/buttons[1]/qtyLabel"));

        // Pressing another day only shows what it gives.
        Run("click checkinPanel/buttons[3]");
        Assert.Equal("Crystals", UITooltip.current);
        Run("click checkinPanel/buttons[2]");
        Assert.Equal("Coin Shower ticket", UITooltip.current);
        Run("click checkinPanel/closeBtn", "click mailPanel/closeBtn", "click checkinBtn", "wait 1");
        Assert.Null(UITooltip.current);
        Assert.Equal(1000, (double)PXSave.instance.coin);
        Assert.Equal(1, Server.playerInfo.checkinRow);

        // The next day pays day 2's 5 gems.
        Return(24 * 3600);
        Assert.Equal(5, (int)PXSave.instance.gem);
        Assert.Equal(2, Server.playerInfo.checkinRow);
        Assert.True(Ticked(1));
        Assert.False(Ticked(2));

        // A day on (a mail read brings the server's new day), the calendar opened while the server
        // is unreachable says so and frees the screen; today's day claims once it is back.
        Time.Sleep(24 * 3600);
        Run("click checkinPanel/closeBtn", "click buttonTemplate", "click mailPanel/closeBtn");
        Offline("click checkinBtn");
        Assert.Equal(NoServer, Label("TextEffect/m_Label"));
        Run("click checkinPanel/buttons[2]");
        Assert.Equal(3, Server.playerInfo.checkinRow);
        Assert.True(Ticked(2));
    }

    [Fact]
    public void MailIsFlaggedListedReadCollectedLinkedAndDeleted()
    {
        NewPlayer();
        ServerAccount(a => a["Mail"].AsArray.Add(Json("{'mid':2,'sender':'GM','subject':'News','message':'See the site',"
            + "'date':'2026-12-01 10:00:00','url':'http://news.example/','reward':{'rewardType':-1}}")));
        Return();
        // The unread mail opens the list; the 30 s report lights the badge once it is closed.
        Assert.Equal("Welcome! 歡...", Label("buttonTemplate/subjectLabel"));
        Assert.Equal("News", Label("buttonTemplate(Clone)/subjectLabel"));
        Run("click mailPanel/closeBtn", "wait 31");
        Assert.True(Shown("NewMail/m_NewMailMask"));
        Run("click NewMail");
        Assert.False(Shown("NewMail/m_NewMailMask"));

        // A press and release on a row opens that mail.
        Assert.Equal(" ", Label("mailPanel/mailbodyLabel"));
        Assert.False(Shown("collectButton"));
        Run("click buttonTemplate");
        Assert.StartsWith("From: GM\nSubject: Welcome!", Label("mailPanel/mailbodyLabel"));
        Assert.True(Server.Mail[0].isRead);
        Assert.Equal("Attachment:\nGems 100", Label("attachmentLabel"));
        Assert.False(Shown("mailPanel/delButton"));
        // A collect the server cannot take says so, frees the screen and can be tried again.
        Offline("click collectButton");
        Assert.Equal(NoServer, Label("TextEffect/m_Label"));
        Run("click collectButton");
        Assert.Equal(100, (int)PXSave.instance.gem);
        Assert.Equal("Collected", Label("collectLabel"));

        Run("click buttonTemplate(Clone)");
        var printed = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(printed);
        Run("click urlButton");
        Console.SetOut(console);
        Assert.Contains("[OpenURL] http://news.example/", printed.ToString());

        Run("click delButton");
        Assert.Equal("Delete this mail?", Label("ConfirmationWindow/m_Text"));
        Run("click ConfirmationWindow/Yes");
        Assert.Single(Server.Mail);
        Assert.False(Shown("buttonTemplate(Clone)"));
    }

    [Fact]
    public void APetMailFreesTheScreenAndMailsGoneFromTheServerLeaveNoRows()
    {
        NewPlayer();
        ServerAccount(a => a["Mail"].AsArray.Add(Json("{'mid':2,'sender':'GM','subject':'Pet','message':'A friend',"
            + "'date':'2026-12-01 10:00:00','reward':{'rewardType':2,'item':'7','amount':1}}")));
        Return();
        Run("click buttonTemplate(Clone)", "click collectButton");
        Assert.Equal("Collected", Label("collectLabel"));
        Assert.False(Shown("Loading/m_Label"));

        // Both mails are deleted on the server (as from another device); the list opened again
        // shows no row.
        Server.updateMail(1, ZallaDexLogin.MailAction.Delete, (e, m) => { });
        Server.updateMail(2, ZallaDexLogin.MailAction.Delete, (e, m) => { });
        Run("click mailPanel/closeBtn", "click NewMail");
        Assert.False(Shown("buttonTemplate"));
        Assert.False(Shown("buttonTemplate(Clone)"));
    }

    [Fact]
    public void TrophyAndDailyBadgesLightAndVipPaysAndUnlocksVideos()
    {
        NewPlayer();
        Run("click mailPanel/closeBtn", "click m_VideoBtnTxt");
        Assert.Equal("VIP only", Label("TextEffect/m_Label"));
        Assert.Equal("Videos on", Label("m_VideoBtnTxt/m_txt"));
        Assert.False(Shown("m_VipIcon[0]"));

        // The 1,000th touch (trophy M104) and the day's 300th (mission D102), told by the 30 s report.
        PXSave.instance.TouchCount = 999;
        PXSave.instance.Daily_TouchCount = 299;
        Run("tap", "wait 31");
        Assert.True(Shown("m_NewTrophyMask"));
        Assert.True(Shown("m_NewDailyMask"));
        Run("click m_TrophyBtn", "click m_DailyBtn");
        Assert.False(Shown("m_NewTrophyMask"));
        Assert.False(Shown("m_NewDailyMask"));
        Assert.True(Shown("NewAtvice/m_TrophyPanel"));
        Assert.False(Host.Find("VIPButt/Btn").GetComponent<BoxCollider>().enabled);

        // The studio's server makes the account VIP.
        ServerAccount(a => a["Achieve"]["vip"].AsInt = 1);
        Return();
        Assert.True(Shown("m_VipIcon[0]"));
        Assert.Equal(1, (int)PXSave.instance.isVIP);
        Run("click mailPanel/closeBtn", "click m_DailyBtn");
        Assert.True(Host.Find("VIPButt/Btn").GetComponent<BoxCollider>().enabled);
        // A gift the server cannot give leaves the VIP count as it was.
        Offline("click VIPButt/Btn");
        Assert.Equal(1, Server.Achieve["vip"].AsInt);
        Run("click VIPButt/Btn");
        Assert.Equal(10, (int)PXSave.instance.gem);
        Assert.Equal("Collected", Label("VIPButt/Progress"));
        Assert.False(Host.Find("VIPButt/Btn").GetComponent<BoxCollider>().enabled);
        // The next day (a mail read brings it) the gift is there again when the panel opens.
        Time.Sleep(24 * 3600);
        Run("click m_DailyPanel/closeBtn", "click NewMail", "click buttonTemplate", "click mailPanel/closeBtn", "click m_DailyBtn");
        Assert.True(Host.Find("VIPButt/Btn").GetComponent<BoxCollider>().enabled);
        Run("click m_VideoBtnTxt");
        Assert.Equal("Videos off", Label("m_VideoBtnTxt/m_txt"));
    }

    [Theory]
    [InlineData(2, "m_CoinUI", "m_CoinTxt")]
    [InlineData(5, "m_GemUI", "m_GemTxt")]
    public void FlyingRewardComesWithin130SecondsAndTheAdPaysIt(int seed, string part, string amount)
    {
        Start(seed);
        Run("wait 1", "click newAccountBtn", "wait 2", "click passPanel/closeBtn", "wait 6", "click checkinPanel/closeBtn",
            "click mailPanel/closeBtn", "wait 90");
        Assert.False(Shown("m_FlyReward[0]"));
        for (int s = 90; s < 130 && !Shown("m_FlyReward[0]"); s++) Run("wait 1");
        Run("click m_FlyReward[0]");
        Assert.True(Shown("m_RewardPanelUI/" + part));
        Run("click m_SeeBtn");
        Assert.False(Shown("m_SeeBtn"));
        double paid = PXSave.instance.coin + PXSave.instance.gem + double.Parse(Label(amount));
        Run("click m_CollectBtn", "wait 3");
        Assert.False(Shown("m_RewardPanelUI"));
        Assert.Equal(paid, PXSave.instance.coin + PXSave.instance.gem);
    }

    [Fact]
    public void OfflineCoinsShowWhatWasEarnedAwayAndCreditIt()
    {
        NewPlayer();
        Run("click mailPanel/closeBtn", "click m_PetUIMenuBut", "click m_Item[0]/m_BuyBtn", "click ButtonSave");
        Return(3600);
        double coin = PXSave.instance.coin;
        Run("click m_OfflineCoinBtn");
        string notice = Label("TextEffect/m_Label");
        Assert.Matches(@"^Coins \+ [1-9]\d* Coins$", notice);
        Assert.False(Shown("m_OfflineCoinBtn"));
        Run("wait 3");
        // The pet may kill a monster meanwhile, for a coin at this level.
        double amount = double.Parse(notice.Split(' ')[2]);
        Assert.InRange(PXSave.instance.coin - coin, amount, amount + 1);
    }

    [Fact]
    public void ReportAndSaveKeepTheGameForTheNextStart()
    {
        NewPlayer();
        Run("click mailPanel/closeBtn", "tap 40", "wait 31");
        // The 30 s report tells the server the coins and the stage.
        Assert.Equal((double)PXSave.instance.coin, Server.playerStats["coin"].AsDouble);
        Assert.Equal(PXSave.instance.NowLevel + 1, Server.playerStats["NowLevel"].AsInt);

        Run("tap 20", "click ButtonSave");
        Assert.Equal("Saved", Label("TextEffect/m_Label"));
        double coin = PXSave.instance.coin;
        int level = PXSave.instance.NowLevel;
        string progress = Label("m_LevelPointLabel");
        Assert.Equal(coin, double.Parse(Saved("coin")));
        string cloud = null;
        Server.downloadSave((error, save) => cloud = save);
        Assert.Equal(coin, JSONNode.Parse(cloud)["coin"].AsDouble);

        Return();
        Assert.Equal(coin, (double)PXSave.instance.coin);
        Assert.Equal(level, (int)PXSave.instance.NowLevel);
        Assert.Equal(progress, Label("m_LevelPointLabel"));
    }

    [Fact]
    public void SettingsSwitchAndAreSavedForTheNextStart()
    {
        NewPlayer();
        Run("click mailPanel/closeBtn", "wait 31", "click m_SettingButton");
        Assert.Equal("OFF", Label("m_musicSwitch"));
        Assert.Equal("Off", Label("m_ShakeValue"));
        // A setting is saved when no other save came in the last 30 s.
        Run("click m_MusicButton");
        Assert.Equal("ON", Label("m_musicSwitch"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("music"));
        Run("wait 31", "click m_SoundButton", "wait 31", "click m_ShakeButton");
        Assert.Equal(1f, PlayerPrefs.GetFloat("sound"));
        Assert.Equal("Light", Label("m_ShakeValue"));
        Assert.Equal("1", Saved("shake"));

        Assert.Equal("MJAtlases[1]", Host.Find("PXHUD/LocalizedSprite").GetComponent<UISprite>().atlas.name);
        Assert.Equal("sprites[1]", Host.Find("PXInit/LocalizedSpriteRender", true).GetComponent<SpriteRenderer>().sprite.name);
        Run("wait 31", "click m_LanguageButton");
        Assert.Equal("jp", PlayerPrefs.GetString("lang"));
        Assert.Equal("動画オン", Label("m_VideoBtnTxt/m_txt"));
        Assert.Equal("弱", Label("m_ShakeValue"));
        Assert.Equal("MJAtlases[2]", Host.Find("PXHUD/LocalizedSprite").GetComponent<UISprite>().atlas.name);
        Assert.Equal("sprites[0]", Host.Find("PXInit/LocalizedSpriteRender", true).GetComponent<SpriteRenderer>().sprite.name);
        // A text the language file lacks shows its key.
        Assert.Equal("noSuchText", TextLocalization.Language.text("noSuchText"));

        Return();
        Assert.Equal("動画オン", Label("m_VideoBtnTxt/m_txt"));
        Run("click m_SettingButton");
        Assert.Equal("ON", Label("m_musicSwitch"));
        Assert.Equal("ON", Label("m_soundSwitch"));
        Assert.Equal("弱", Label("m_ShakeValue"));
    }

    /// <summary>Coins enough (as if earned) to buy the hero past level 100, then a rebirth.</summary>
    void Rebirth(string button)
    {
        PXSave.instance.coin = 1e6;
        Run("click levelxMaxBtn", "click m_HeroItem/m_BuyBtn", "click m_HeroReItem/" + button);
    }

    static string RankSprite()
    {
        return Host.Find("m_Clontrol/m_RankBtn").GetComponent<UISprite>().spriteName;
    }

    [Fact]
    public void RebirthStartsOverForCrystalsAndARankedOneEntersTheRanking()
    {
        NewPlayer();
        Run("click mailPanel/closeBtn");
        Assert.Equal("Lv 100", Label("m_HeroReItem/m_Earn"));
        Run("wait 60");                                     // a flying reward is on its way
        Rebirth("m_Btn");
        Assert.Equal(0, (double)PXSave.instance.coin);
        Assert.Equal(1, (double)PXSave.instance.TransCrystal);
        Assert.False(Shown("Touch_Panel"));
        Run("wait 20");
        Assert.Equal("[FF0000]Rebirth[-] [AAAAAA]1[-]", Label("LevelSceneBG/m_LevelMassageTxt"));
        Assert.Equal("Lv 1", Label("m_HeroItem/m_Lv"));
        Assert.True(Shown("Touch_Panel"));
        // The rebirth's end starts the reward's wait anew; the one that was on its way brings none.
        for (int s = 20; s < 115; s++)
        {
            Assert.False(Shown("m_FlyReward[0]"));
            Run("wait 1");
        }
        Assert.Equal("DayBattle", RankSprite());
        Run("click m_Clontrol/m_RankBtn");
        Assert.True(Shown("m_IsGotoRankPanel"));
        Assert.False(Shown("m_RankPanel"));

        // The prompt's join button makes the next rebirth a ranked one.
        Rebirth("m_RankBtn");
        Run("wait 40");
        Assert.Equal(2, (double)PXSave.instance.ReincarnCount);
        Assert.Equal(1, Server.playerStats["pstate"].AsInt);
        Assert.Equal("DayBattle02", RankSprite());
        Run("click m_Clontrol/m_RankBtn", "click rankTab");
        Assert.True(Shown("m_RankInfo"));
        Run("click generalTab");
        Assert.False(Shown("m_RankInfo"));
        Run("click m_RankPanel/closeBtn");
        Assert.False(Shown("m_RankPanel"));
    }

    [Fact]
    public void TwentiethRebirthUnlocksHeroFourOnce()
    {
        NewPlayer();
        Run("click mailPanel/closeBtn");
        PXSave.instance.ReincarnCount = 19;
        Rebirth("m_Btn");
        Run("wait 20");
        Assert.True(PXSave.instance.Heros[4]);
        Assert.Equal(2, (int)PXSave.instance.NowHeros);
        Assert.Equal(2, Server.playerStats["HeroCount"].AsInt);
    }

    [Theory]
    [InlineData(999.9, "999")]
    [InlineData(1234567, "1.23M")]
    [InlineData(1e15, "1aa")]
    [InlineData(2.5e93, "2.5ba")]
    public void BigNumbersShowInTheirLargestUnit(double value, string shown)
    {
        Assert.Equal(shown, ACValue.instance.SetString(value));
    }
}
