/*
 * Drives the whole game through the stub engine and checks what a player would see: the boot
 * screen, signing in, saving and loading, field fights, bosses, pets and the daily boss. Each test
 * sets the environment (GAME_LANGUAGE, GAME_STUDIO_HOST, GAME_SERVER_OFFLINE) and PlayerPrefs
 * before Start, because those are read while the game boots. It then plays through Run commands
 * such as tap, wait and click, and asserts on label text, whether objects are active, and the
 * fields of PXSave and the singletons. The helpers below share this flow: Active and Label look up
 * objects by path, TapUntil and ToTheBoss play until a state is reached, and Console records what
 * the game prints.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Play;
using UnityEngine;
using Xunit;

/// <summary>The boot screen, the sign-in ways into the game, its save, and the battle: taps,
/// bosses, pets the boss kills and the daily boss.</summary>
public class BootAndBattleTests : GameTest
{
    /// <summary>
    /// Path prefix of the control panel's children, kept under this exact name; joined with a child
    /// name it gives the paths passed to Label and Active.
    /// </summary>
    const string Ctl = "m_Clontrol/";

    /// <summary>
    /// Reads the singleton on every use instead of storing it, so a test that calls Start again
    /// gets whichever instance is current then.
    /// </summary>
    static PxTapGameControl Game { get { return PxTapGameControl.instance; } }

    /// <summary>
    /// The NotNull assert makes a misspelt path fail the test instead of reading as inactive;
    /// activeInHierarchy also counts an object as inactive when any parent is off.
    /// </summary>
    static bool Active(string path)
    {
        GameObject go = Host.Find(path, true);
        Assert.NotNull(go);
        return go.activeInHierarchy;
    }

    /// <summary>
    /// Hit points of whatever monster is being fought now, so after a kill it reads the next
    /// monster.
    /// </summary>
    static double HP()
    {
        return Game.m_NowBakemono.m_HP;
    }

    /// <summary>Taps at a player's pace until the condition holds (at most n taps).</summary>
    void TapUntil(Func<bool> done, int n = 60)
    {
        // done is checked before each tap, so nothing is tapped if it already holds; if it still
        // fails after n taps, the final assert fails the test instead of playing on.
        for (int i = 0; i < n && !done(); i++) Run("tap");
        Assert.True(done());
    }

    /// <summary>Runs the commands and returns what the game wrote on the console meanwhile.</summary>
    string Console(params string[] commands)
    {
        // Console.Out is swapped for a StringWriter and restored in finally, so a failing command
        // cannot leave later output captured. Only Console.Out is caught: Debug.LogError writes to
        // Console.Error, and Debug.Log prints nothing when GAME_QUIET_LOG is 1.
        TextWriter old = System.Console.Out;
        var w = new StringWriter();
        System.Console.SetOut(w);
        try { Run(commands); }
        finally { System.Console.SetOut(old); }
        return w.ToString();
    }

    /// <summary>A strong hero kills monsters until the boss of the level comes.</summary>
    void ToTheBoss()
    {
        // With 1e7 damage each field monster dies at one tap, until the progress label turns to
        // BOSS. Damage then goes back to 1, so the boss is not killed by the next tap, and the
        // wait lets the game settle before the test looks at the boss.
        HeroForm.instance.m_AttackDamage = 1e7;
        TapUntil(() => Label(Ctl + "m_LevelPointLabel") == "BOSS");
        HeroForm.instance.m_AttackDamage = 1;
        Run("wait 2");
    }

    [Fact]
    public void BootScreenTakesTheLanguageAndChoosesTheLoginPanel()
    {
        // Set before Start because Application.systemLanguage reads GAME_LANGUAGE first; "ja"
        // becomes Japanese, which the settings keep as "jp" and which shows the third logo
        // material.
        Environment.SetEnvironmentVariable("GAME_LANGUAGE", "ja");
        Start();
        Run("wait 1");
        PXInit init = PXInit.instance;
        Assert.Equal("jp", SystemSettings.SettingData.instance.language);
        Assert.Same(init.logoMats[2], init.logoTexture.mainTexture);
        Assert.Equal("6", Label("PXInit/verLabel"));
        Assert.Equal("New Account", Label("PXInit/idLabel"));
        // No pid is saved yet, so the boot screen offers a new account and hides the login button.
        Assert.True(Active("newAccountBtn"));
        Assert.False(Active("loginBtn"));

        // A device that signed in before and chose a language keeps both.
        PlayerPrefs.SetString("lang", "zh-tw");
        // These values stay in PlayerPrefs across the second Start. The saved "lang" wins over
        // GAME_LANGUAGE, which is still "ja", so the language is zh-tw, the logo is material 0,
        // and the label shows the saved pid.
        PlayerPrefs.SetString("pid", "100007");
        PlayerPrefs.SetString("log", "secret");
        Start();
        Run("wait 1");
        init = PXInit.instance;
        Assert.Equal("zh-tw", SystemSettings.SettingData.instance.language);
        Assert.Same(init.logoMats[0], init.logoTexture.mainTexture);
        Assert.Equal("ID: 100007", Label("PXInit/idLabel"));
        Assert.True(Active("loginBtn"));
        Assert.False(Active("newAccountBtn"));
    }

    [Theory]
    [InlineData("7", true)]
    [InlineData("6", false)]
    [InlineData(null, false)]
    public void ForcedUpdateStopsAnOldVersion(string reply, bool stopped)
    {
        // Listening on port 0 makes the system pick a free port; the probe stops at once so that
        // HttpListener can take the same port.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        HttpListener server = new HttpListener();
        server.Prefixes.Add("http://127.0.0.1:" + port + "/");
        server.Start();
        try
        {
            string asked = null;
            // With a null reply GAME_STUDIO_HOST is not set here, so the WWW stub fails the
            // request the way a phone without network does, and the game must carry on as in the
            // "6" case.
            if (reply != null)
            {
                Environment.SetEnvironmentVariable("GAME_STUDIO_HOST", "127.0.0.1:" + port);
                // Answers a single request with the reply as the whole body and records which path
                // was asked. Against the version "6" shown on the boot screen, "7" must stop the
                // game and "6" must not.
                server.GetContextAsync().ContinueWith(t =>
                {
                    asked = t.Result.Request.Url.AbsolutePath;
                    byte[] body = System.Text.Encoding.UTF8.GetBytes(reply);
                    t.Result.Response.OutputStream.Write(body, 0, body.Length);
                    t.Result.Response.Close();
                });
            }
            Start();
            string printed = "";
            // Runs at most 50 rounds. Each sleeps 20 ms of real time, so the HTTP reply on another
            // thread can arrive, and advances game time by 0.1 s. The loop ends early once the
            // old-version alert shows.
            for (int i = 0; i < 50 && !Active("PXInit/oldVerAlert"); i++)
            {
                Thread.Sleep(20);
                printed += Console("wait 0.1");
            }
            Assert.Equal(stopped, Active("PXInit/oldVerAlert"));
            Assert.Equal(!stopped, Active("newAccountBtn"));
            // In the 2.5 s that follow, a stopped game opens the update address. The OpenURL stub
            // prints it with the "[OpenURL] " prefix, so the captured text shows whether that
            // happened.
            printed += Console("wait 2.5");
            Assert.Equal(stopped, printed.Contains("[OpenURL] http://www.gamestudio.example/Qrcode/p3biTap.php"));
            if (reply != null) Assert.Equal("/versionCheck.php", asked);
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void ReturningPlayerFindsTheGameWhereItWasLeft()
    {
        NewPlayer();
        HeroForm.instance.m_AttackDamage = 1e7;
        // Three one-tap kills give level progress 3. The save button then stores it together with
        // the 1e7 damage, so that after the restart and login that damage must come back from the
        // save.
        TapUntil(() => Game.m_LevelPoint == 3);
        Run("wait 3", "click PXHUD/menu/ButtonSave");
        double coin = PXSave.instance.coin;
        string pid = PlayerPrefs.GetString("pid");

        Start();
        Run("wait 1");
        Assert.Equal("ID: " + pid, Label("PXInit/idLabel"));
        // The eight seconds give the login time to finish; the pid, progress "3 / 10", coins,
        // damage and an HP label must all match what was saved.
        Run("click loginBtn", "wait 8");
        Assert.Equal(pid, ZallaDexLogin.GameServer.playerInfo.pid);
        Assert.Equal("3 / 10", Label(Ctl + "m_LevelPointLabel"));
        Assert.Equal(coin, (double)PXSave.instance.coin);
        Assert.Equal(1e7, HeroForm.instance.m_AttackDamage);
        Assert.EndsWith(" HP", Label(Ctl + "m_BakemonoHP"));
    }

    [Fact]
    public void SaveIsReadBackWithLevelTicketsAndDailyBossBase()
    {
        NewPlayer();
        PXSave.instance.level = 4;
        PXSave.instance.ticketC = 2;
        PXSave.instance.ticketG = 3;
        PXSave.instance.DBH = 12;
        PXSave.instance.NowLevel = 7;
        Run("click PXHUD/menu/ButtonSave");

        // Reset clears the in-memory save, so every assert below checks a value read back by
        // cloudDataLoadRequest, not one left from the assignments above.
        PXSave.Reset();
        PXSave.cloudDataLoadRequest();
        Assert.Equal(4, (int)PXSave.instance.level);
        Assert.Equal(2, (int)PXSave.instance.ticketC);
        Assert.Equal(3, (int)PXSave.instance.ticketG);
        Assert.Equal(12, PXSave.instance.DBH);
        Assert.Equal(7, (int)PXSave.instance.NowLevel);
    }

    [Fact]
    public void DamagedCloudSaveFallsBackToTheLocalCopyThenTheOldSave()
    {
        NewPlayer();
        PXSave.instance.NowLevel = 5;
        Run("click PXHUD/menu/ButtonSave");
        // A save with no hero damage keeps the last good copy, on the device and on the server.
        PXSave.instance.NowLevel = 6;
        HeroForm.instance.m_AttackDamage = 0;
        PXSave.save(true);
        string cloud = null;
        ZallaDexLogin.GameServer.downloadSave((error, save) => cloud = save);
        // The server's save is still at NowLevel 5, not 6, which shows that the save with zero
        // damage was not sent.
        Assert.Equal(5, SimpleJSON.JSONNode.Parse(cloud)["NowLevel"].AsInt);
        // A cloud save made from that state is damaged; the device copy stands in for it.
        PXSave.cloudDataSave(true);

        PXSave.Reset();
        HeroForm.instance.m_AttackDamage = 0;
        PXSave.cloudDataLoadRequest();
        // Both the level and the hero's damage come from the level-5 copy: damage reads 1, not the
        // 0 set just before loading.
        Assert.Equal(5, (int)PXSave.instance.NowLevel);
        Assert.Equal(1, HeroForm.instance.m_AttackDamage);

        // The device copy damaged too: the server's save before the last one.
        PlayerPrefs.SetString("data", "{}");
        PXSave.Reset();
        PXSave.cloudDataLoadRequest();
        Assert.Equal(5, (int)PXSave.instance.NowLevel);
        Assert.Equal(1, HeroForm.instance.m_AttackDamage);
    }

    [Fact]
    public void OfflineStartShowsTheAlertAndRestartTriesAgain()
    {
        // With GAME_SERVER_OFFLINE at 1, asking for a new account brings the offline alert instead
        // of the password panel. Setting the variable to null removes it, so the restart button's
        // retry then gets through.
        Environment.SetEnvironmentVariable("GAME_SERVER_OFFLINE", "1");
        Start();
        Run("wait 1", "click newAccountBtn", "wait 1");
        Assert.True(Active("PXInit/offlineAlert"));
        Assert.False(Active("PXInit/passPanel"));

        Environment.SetEnvironmentVariable("GAME_SERVER_OFFLINE", null);
        Run("click restartBtn", "wait 1");
        Assert.False(Active("PXInit/offlineAlert"));
        Run("click newAccountBtn", "wait 2");
        Assert.True(Active("PXInit/passPanel"));
    }

    [Fact]
    public void TapsHurtTheMonsterAndAKillPaysAndMovesOn()
    {
        NewPlayer();
        double full = HP(), coin = PXSave.instance.coin;
        // The first monster has 18.5 × 1.57 ≈ 29.05 HP; 18.5f widens to double exactly, so
        // equality holds.
        Assert.Equal(18.5f * 1.57, full);
        Run("tap");
        double hit = full - HP();
        // One tap takes either 1 or 10 HP, so both amounts are accepted.
        Assert.Contains(hit, new[] { 1.0, 10.0 });
        Assert.Equal(ACValue.instance.SetString(HP()) + " HP", Label(Ctl + "m_BakemonoHP"));
        Assert.Equal(1, (double)PXSave.instance.TouchCount);

        // The kill's coins fly to the purse; the next monster of the level comes at full HP.
        double money = Game.m_NowBakemono.m_Money;
        TapUntil(() => Game.m_LevelPoint == 1);
        Run("wait 3");
        // The three-second wait lets the coins arrive; the purse must then hold exactly the old
        // coins plus that monster's money.
        Assert.Equal(coin + money, (double)PXSave.instance.coin);
        Assert.Equal("1 / 10", Label(Ctl + "m_LevelPointLabel"));
        Assert.True(Game.m_NowBakemono.gameObject.activeSelf);
        Assert.Equal(full, HP());
        Assert.Equal(ACValue.instance.SetString(full) + " HP", Label(Ctl + "m_BakemonoHP"));

        // The weak spot (a paid skill's day) takes four times the damage.
        Game.m_CashSkillBakemonoTonTonOverTime = ZallaDexLogin.GameServer.ServerTime.AddDays(1);
        Run("wait 1");
        Assert.True(Active("TonTon"));
        full = HP();
        Run("tap");
        Assert.Contains(full - HP(), new[] { 4.0, 40.0 });
    }

    [Fact]
    public void BossComesAtFullProgressOnATimerAndCanBeLeftAndFoughtAgain()
    {
        NewPlayer();
        ToTheBoss();
        Bakemono boss = Game.m_NowBakemono;
        Assert.True(boss.m_isBoss);
        Assert.Equal("MINI", Label(Ctl + "m_LevelLabel"));
        Assert.Equal("Exit", Label(Ctl + "m_BossButtxt"));
        // The timer label is parsed as a number; two seconds later it must have dropped by between
        // 1 and 2.1, which allows for frame rounding.
        double time = double.Parse(Label(Ctl + "m_BossTimeTxt"));
        Run("wait 2");
        Assert.InRange(double.Parse(Label(Ctl + "m_BossTimeTxt")), time - 2.1, time - 1);

        // Exit: the boss leaves, a field monster comes and the button brings the boss back.
        Run("click m_BossBut", "wait 3");
        Assert.False(Game.m_NowBakemono.m_isBoss);
        Assert.Equal("9 / 10", Label(Ctl + "m_LevelPointLabel"));
        Assert.Equal("Boss", Label(Ctl + "m_BossButtxt"));
        Run("click m_BossBut", "wait 4");
        Assert.Same(boss, Game.m_NowBakemono);
        Assert.Equal("BOSS", Label(Ctl + "m_LevelPointLabel"));
        Assert.True(double.Parse(Label(Ctl + "m_BossTimeTxt")) > 25);

        // Killed in time: the next level.
        HeroForm.instance.m_AttackDamage = 1e7;
        TapUntil(() => (int)PXSave.instance.NowLevel == 1);
        Run("wait 3");
        Assert.Equal("0 / 10", Label(Ctl + "m_LevelPointLabel"));
        // The level label shows NowLevel plus one: here NowLevel 1 shows "2", and NowLevel 0 shows
        // "1" in the timeout test.
        Assert.Equal("2", Label(Ctl + "m_LevelLabel"));
        Assert.Equal(1, (double)PXSave.instance.KillBossCount);
    }

    [Fact]
    public void AStopDuringASpeedUpStopsTheMap()
    {
        NewPlayer();
        LevelSceneBG map = LevelSceneBG.instance;
        // Starts a speed-up to 40 over half a second and, after only 0.2 s, asks for a stop over
        // 0.2 s. One second later the map's texture offset must stay still for a further second.
        map.SetSpeed(40, 0.5f);
        Run("wait 0.2");
        map.SetSpeed(0, 0.2f);
        Run("wait 1");
        Vector2 offset = map.m_NowBGT.m_MapRenderer.material.mainTextureOffset;
        Run("wait 1");
        Assert.Equal(offset, map.m_NowBGT.m_MapRenderer.material.mainTextureOffset);
    }

    [Fact]
    public void BossTimeOutKeepsTheLevelAndFarmingDoesNotAdvance()
    {
        NewPlayer();
        ToTheBoss();
        // 32 seconds of game time outlast the boss timer, which started above 25 seconds in the
        // test before.
        Run("wait 32");
        Assert.False(Game.m_NowBakemono.m_isBoss);
        Assert.Equal("9 / 10", Label(Ctl + "m_LevelPointLabel"));
        Assert.Equal("1", Label(Ctl + "m_LevelLabel"));
        Assert.Equal("Boss", Label(Ctl + "m_BossButtxt"));
        Assert.True(Active(Ctl + "m_BossBut"));

        HeroForm.instance.m_AttackDamage = 1e7;
        // Ten one-hit kills after the timeout neither raise NowLevel nor move progress past "9 /
        // 10", and no boss comes.
        Run("tap 10", "wait 2");
        Assert.Equal(0, (int)PXSave.instance.NowLevel);
        Assert.Equal("9 / 10", Label(Ctl + "m_LevelPointLabel"));
        Assert.False(Game.m_NowBakemono.m_isBoss);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void BossKillsAPetThatComesBackForGemsOrInTime(bool pay)
    {
        NewPlayer();
        // Buys pet 0 from the pet menu; its state becomes 1, and the test later waits for state 3,
        // after the boss has killed it.
        Run("click m_PetUIMenuBut", "click m_Item[0]/m_BuyBtn", "wait 1");
        Assert.Equal(1, PetForm.instance.GetPetState(0));
        // The tenth level's boss attacks pets five times.
        PXSave.instance.NowLevel = 9;
        // With level and progress both at 9, ToTheBoss soon reaches the tenth level's boss, which
        // is the one that attacks pets.
        Game.m_LevelPoint = 9;
        ToTheBoss();
        // Until an attack kills the pet; a boss that runs out of time is called back.
        for (int i = 0; i < 60 && PetForm.instance.GetPetState(0) != 3; i++)
            Run(Active(Ctl + "m_BossBut") && Label(Ctl + "m_BossButtxt") == "Boss" ? "click m_BossBut" : "wait 1");
        Assert.Equal(3, PetForm.instance.GetPetState(0));
        Assert.False(Game.m_Pet[0].gameObject.activeSelf);
        // The return is 890 to 900 seconds ahead, as time passes between the kill and this check,
        // so the countdown label reads 0:14 or 0:15.
        Assert.InRange((Convert.ToDateTime(PetForm.instance.m_RebornTime[0]) - DateTime.Now).TotalSeconds, 890, 900);
        Assert.Matches("^0:1[45]:", Label("m_Item[0]/m_BtnText"));

        // The fight ends; the next monster brings the pet-death panel.
        HeroForm.instance.m_AttackDamage = 1e9;
        TapUntil(() => Active(Ctl + "m_PetDeathPanel"));
        Assert.Equal("29", Label("m_PetDeathPanel/m_GemTxt"));
        var notes = SA_Singleton<UM_NotificationController>.Instance.m_Scheduled;
        if (pay)
        {
            // 100 gems (as a purchase credits them), 29 of them paid.
            ZallaDexLogin.GameServer.statsQuery(new ZallaDexLogin.StatsQuery(ZallaDexLogin.StatsAction.earn, "gem", 100), delegate { });
            // Gems are added both on the server and locally. The revive costs 29, so both counts
            // must end at 100 − 29 = 71.
            PXSave.earnCurrency(InGameCurrency.gem, 100);
            // Revived pets bring no reminder of their return (RebornPet's later cancel would hide one).
            Run("click m_PetDeathPanel/m_Btn");
            Assert.DoesNotContain(notes, n => n.Seconds == 900);
            Run("wait 1");
            Assert.Equal(71, (int)PXSave.instance.gem);
            Assert.Equal(71, ZallaDexLogin.GameServer.playerStats["gem"].AsInt);
            Assert.Equal(1, PetForm.instance.GetPetState(0));
            Assert.Equal("Lv +1", Label("m_Item[0]/m_BtnText"));
            Assert.True(Game.m_Pet[0].gameObject.activeSelf);
        }
        else
        {
            Run("click m_PetDeathPanel/closeBtn");
            // Closing without paying schedules the 900-second reminder. The reborn time is then
            // moved one second into the past, written with ToString, the form Convert.ToDateTime
            // reads back above. The pet must then return and the reminder be gone.
            Assert.Contains(notes, n => n.Seconds == 900);
            // Fifteen minutes later the pet is back.
            PetForm.instance.m_RebornTime[0] = DateTime.Now.AddSeconds(-1).ToString();
            Run("wait 2");
            Assert.Equal(1, PetForm.instance.GetPetState(0));
            Assert.True(Game.m_Pet[0].gameObject.activeSelf);
            Assert.DoesNotContain(notes, n => n.Seconds == 900);
        }
        Assert.False(Active(Ctl + "m_PetDeathPanel"));
    }

    [Fact]
    public void DailyBossIsEnteredLeftAndItsKillPaysTheTrophy()
    {
        NewPlayer();
        Run("click m_EnterDailyBut", "wait 4");
        Assert.Equal("Daily", Label(Ctl + "m_LevelLabel"));
        Assert.Equal("Boss", Label(Ctl + "m_LevelPointLabel"));
        Assert.Same(Game.m_DailyBoss[0], Game.m_NowBakemono);
        // The daily boss has 18.5 × 1.57^11 HP, about 2640, against 18.5 × 1.57 for the first
        // field monster.
        Assert.Equal(ACValue.instance.SetString(18.5f * Math.Pow(1.57, 11)) + " HP", Label(Ctl + "m_BakemonoHP"));
        Run("click m_ExitDailyBut", "wait 4");
        Assert.Equal("0 / 10", Label(Ctl + "m_LevelPointLabel"));
        // After leaving, the monster in front is none of the daily bosses.
        Assert.DoesNotContain(Game.m_NowBakemono, Game.m_DailyBoss);

        // Time runs out; an exit tapped while "Time over" shows leaves a daily boss, not an
        // escaped field boss.
        Run("click m_EnterDailyBut", "wait 4");
        while (Label(Ctl + "m_BossTimeTxt") != "-0.0") Run("wait 0.1");
        Run("click m_ExitDailyBut", "wait 6");
        Assert.Equal("0 / 10", Label(Ctl + "m_LevelPointLabel"));
        // The boss button stays hidden, which shows that the exit left a daily boss and not an
        // escaped field boss that could be called back.
        Assert.False(Active(Ctl + "m_BossBut"));

        int gem = PXSave.instance.gem;
        Run("click m_EnterDailyBut", "wait 4");
        HeroForm.instance.m_AttackDamage = 1e7;
        // The kill raises DailyBoss to 1. The wait that follows lets the trophy be paid: 20 gems,
        // the KillDayBoss count of 1, the level label back to "1" and the daily button hidden.
        TapUntil(() => (double)PXSave.instance.DailyBoss == 1);
        Run("wait 4");
        Assert.Equal(1, ZallaDexLogin.GameServer.Achieve["KillDayBoss"].AsInt);
        Assert.True(DailyBossTask.Trophy[0].collected);
        Assert.Equal(gem + 20, (int)PXSave.instance.gem);
        Assert.Equal("1", Label(Ctl + "m_LevelLabel"));
        Assert.False(Active(Ctl + "m_DailyBossBtn"));
    }

    [Fact]
    public void ADailyBossTrophyTheServerCannotPaySaysSoAndFreesTheScreen()
    {
        NewPlayer();
        Run("click m_EnterDailyBut", "wait 4");
        HeroForm.instance.m_AttackDamage = 1e7;
        TapUntil(() => (double)PXSave.instance.DailyBoss == 1);
        // Going offline after the kill but before the trophy's payment makes it fail. After 2.5 s
        // the trophy is not collected, the loading label is gone and the error text is shown.
        Environment.SetEnvironmentVariable("GAME_SERVER_OFFLINE", "1");
        Run("wait 2.5");
        Assert.False(DailyBossTask.Trophy[0].collected);
        Assert.False(Active("Loading/m_Label"));
        Assert.Equal("Connection problem. Please restart the game.", Label("TextEffect/m_Label"));
    }
}
