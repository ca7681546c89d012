/*
 * Holds the player's currencies, progress counters and settings in one lazily created object, and
 * moves that state between the live game objects and JSON saves. save builds a JSON snapshot of
 * the in-memory state, using GetCharacter and GetPet for the nested parts. It writes that snapshot
 * to PlayerPrefs under "data", hands it to the game controller and, when the hero has a positive
 * level and damage, uploads it through cloudDataSave with an MD5 hash of ID, name, coin and gem.
 * Loading runs the other way: cloudDataLoadRequest asks the server for the save, and cloudDataLoad
 * checks or decrypts it, falling back to the "backup" and "data" PlayerPrefs copies. cloudDataLoad
 * then copies every field back into this object and into the hero, skill, pet, artifact and
 * equipment singletons. The currency helpers all act on the same instance and refresh the HUD when
 * one exists.
 */
using UnityEngine;
using SimpleJSON;
using GameSecurity;
using System;

/// <summary>
/// Every static helper goes through the instance property, so it acts on whichever object Reset
/// last created. Currencies and counters use safeInt and safeDouble, which are assigned from and
/// compared with plain numbers through their conversions.
/// </summary>
public class PXSave {
    public static bool cloudLoading = false;
    public string playerID, playerName, playerTitle, fbID, googleID;
    public int tutorialStage;
    /// <summary>
    /// Five hero unlock flags; index 0 is forced to true by both GetCharacter and cloudDataLoad, so
    /// the first hero can never be saved or loaded as locked.
    /// </summary>
    public bool[] Heros;
    private static PXSave _instance;
    public safeDouble coin;
    public safeInt gem;
    public safeInt ticketC;
    public safeInt ticketG;
    public safeDouble TransCrystal; //台幣 : 原石
    public safeInt Peeling; //SP
    public safeDouble topCoin;
    public safeInt NowHeros;
    public safeInt NowLevel;
    public DateTime LastTransTime; // 廉價的復活時間

    /// <summary>
    /// Filled only by UpdateStats, from the server's "PrestigeCount"; it is not part of the JSON
    /// save.
    /// </summary>
    public safeDouble ReincarnCount;

    public safeDouble KillBakemonoCount;
    public safeDouble KillBossCount;
    public safeDouble KillMoneyBakemonoCount;
    public safeDouble TouchCount;
    public safeDouble CritCount;
    public safeDouble SkillCount;
    public safeInt MaxLevel;
    public safeDouble MaxCoin;
    public safeDouble TcCount;
    public safeDouble MaxPetDps;
    public safeInt MaxPetLv;
    public safeInt TouchRewardCount;
    /// <summary>
    /// Filled only by UpdateStats from the server stats; GetCharacter does not write it.
    /// </summary>
    public safeDouble AllPetDeathCount;

    /// <summary>
    /// The Daily_ counters are saved under keys with a "D" prefix, such as "Dtouchcount" for
    /// Daily_TouchCount.
    /// </summary>
    public safeDouble Daily_KillBakemonoCount;
    public safeDouble Daily_KillBossCount;
    public safeDouble Daily_KillMoneyBakemonoCount;
    public safeDouble Daily_TouchCount;
    public safeDouble Daily_CritCount;
    public safeDouble Daily_PetLevel;
    public safeDouble Daily_TouchRewardCount;

    public safeDouble DailyBoss;

    public int DBH; // Double Coin Hour
    /// <summary>
    /// Saved as the "offlinecoin" string in characterform; a missing or empty value loads as
    /// default(DateTime).
    /// </summary>
    public DateTime OfflineCoin;

    /// <summary>
    /// Stored at the top level of the save under the key "Vip", not "isVIP".
    /// </summary>
    public safeInt isVIP;

    /// <summary>
    /// Set from characterform "loadcheck" at the end of a load; GetCharacter always writes 1, so a
    /// save made by this class loads as 1 and a save without the key loads as 0.
    /// </summary>
    public int LoadCheck;
    /// <summary>
    /// Retry budget for cloudDataLoad. LoadCount goes 0 to 1 to 2 on the first two consecutive
    /// failures, and the third failure shows the "reportFail" notice and resets it to 0. Every
    /// failure still requests the save again.
    /// </summary>
    private static int LoadCountMax = 2;
    /// <summary>
    /// Last save JSON that cloudDataLoad fully applied; it is assigned only at the very end of that
    /// method.
    /// </summary>
    JSONClass saveJSON;

    public DateTime timeStamp;

    /// <summary>
    /// Filled only by UpdateStats from the server's "checkVail" value.
    /// </summary>
    public safeInt checkVail;

    public safeInt win;
    public string xpUp;
    public string coinUp;
    public safeInt level;
    public safeInt xp;
    public safeInt credit;
    public safeInt topPoint;

    /// <summary>
    /// Runs on first access to instance and on every Reset. Because it writes
    /// PxTapGameControl.instance and HeroForm.instance, both must already exist. As a side effect
    /// it also puts the hero level and attack damage back to 1.
    /// </summary>
    public PXSave() {
        playerID = string.Empty;
        playerName = string.Empty;
        fbID = string.Empty;
        googleID = string.Empty;
        level = 1;
        coin = 0;
        credit = 0;
        gem = 0;
        xp = 0;
        TransCrystal = 0;
        Peeling = 0;
        ticketC = 0;
        ticketG = 0;
        topCoin = 0;
        topPoint = 0;
        NowLevel = 0;
        win = 0;
        // Null means no boost item is held; FetchItem sets these to the first owned item key.
        xpUp = null;
        coinUp = null;
        LastTransTime = new DateTime();

        KillBakemonoCount = 0;
        KillBossCount = 0;
        KillMoneyBakemonoCount = 0;
        TouchCount = 0;
        CritCount = 0;
        SkillCount = 0;
        MaxLevel = 0;
        MaxCoin = 0;
        TcCount = 0;
        MaxPetDps = 0;
        MaxPetLv = 0;
        ReincarnCount = 0;
        TouchRewardCount = 0;
        AllPetDeathCount = 0;

        Daily_KillBakemonoCount = 0;
        Daily_KillBossCount = 0;
        Daily_KillMoneyBakemonoCount = 0;
        Daily_TouchCount = 0;
        Daily_CritCount = 0;
        Daily_PetLevel = 0;
        Daily_TouchRewardCount = 0;

        DailyBoss = 0;

        DBH = 0;
        OfflineCoin = new DateTime();

        isVIP = 0;
        NowHeros = 1;
        // Only the first hero starts unlocked; NowHeros = 1 above matches this.
        Heros = new bool[] { true, false, false, false, false };
        PxTapGameControl.instance.m_CharacterLV = 1;
        HeroForm.instance.m_AttackDamage = 1;
        saveJSON = new JSONClass();
    }

    /// <summary>
    /// Created on first access. Reset swaps in a new object, so any reference to the old one cached
    /// elsewhere keeps the old values.
    /// </summary>
    public static PXSave instance {
        get {
            if (_instance == null) {
                _instance = new PXSave();
            } // End Get Null check

            return _instance;
        }
    }

    /// <summary>
    /// Compares the balance of the cost's currency with its amount, inclusive: coin 100 against a
    /// cost of 100 returns true. tickC, tickG and any other currency fall through to false.
    /// </summary>
    public static bool canAfford(ItemCost cost) {
        switch (cost.currency) {
            case InGameCurrency.coin:
                return (instance.coin >= cost.amount);
            case InGameCurrency.credit:
                return (instance.credit >= cost.amount);
            case InGameCurrency.gem:
                return (instance.gem >= cost.amount);
            case InGameCurrency.TransCrystal:
                return (instance.TransCrystal >= cost.amount);
            case InGameCurrency.Peeling:
                return (instance.Peeling >= cost.amount);
        }
        return false;
    }
    /// <summary>
    /// Same comparison as the ItemCost overload, for callers that have a bare currency and amount.
    /// </summary>
    public static bool canAfford(InGameCurrency currency, double amount) {
        switch (currency) {
            case InGameCurrency.coin:
                return (instance.coin >= amount);
            case InGameCurrency.credit:
                return (instance.credit >= amount);
            case InGameCurrency.gem:
                return (instance.gem >= amount);
            case InGameCurrency.TransCrystal:
                return (instance.TransCrystal >= amount);
            case InGameCurrency.Peeling:
                return (instance.Peeling >= amount);
        }
        return false;
    }


    /// <summary>
    /// Subtracts without checking the balance, so callers are expected to check canAfford first.
    /// Integer currencies truncate the amount: a gem cost of 2.9 takes 2 gems.
    /// </summary>
    public static void pay(ItemCost cost) {
        switch (cost.currency) {
            case InGameCurrency.coin:
                instance.coin -= cost.amount;
                break;
            case InGameCurrency.credit:
                instance.credit -= (int)cost.amount;
                break;
            case InGameCurrency.gem:
                instance.gem -= (int)cost.amount;
                break;
            case InGameCurrency.tickC:
                instance.ticketC -= (int)cost.amount;
                break;
            case InGameCurrency.tickG:
                instance.ticketG -= (int)cost.amount;
                break;
            case InGameCurrency.TransCrystal:
                instance.TransCrystal -= cost.amount;
                break;
            case InGameCurrency.Peeling:
                instance.Peeling -= (int)cost.amount;
                break;
        }

        // Only coin is floored here: with 50 coins and a cost of 80, the result of -30 becomes 0.
        // The other balances keep whatever the subtraction left.
        if (instance.coin < 0) {
            instance.coin = 0;
        }

        // The HUD may not be present in the current scene, so the refresh is skipped when its
        // instance is null.
        if (PXHUD.instance != null) {
            PXHUD.instance.AllUpdateHUD();
        }
    }

    /// <summary>
    /// Same rules as pay(ItemCost): integer currencies truncate the amount, and only coin is
    /// floored at 0 before the HUD refresh.
    /// </summary>
    public static void pay(InGameCurrency currency, double amount) {
        switch (currency) {
            case InGameCurrency.coin:
                instance.coin -= amount;
                break;
            case InGameCurrency.credit:
                instance.credit -= (int)amount;
                break;
            case InGameCurrency.gem:
                instance.gem -= (int)amount;
                break;
            case InGameCurrency.tickC:
                instance.ticketC -= (int)amount;
                break;
            case InGameCurrency.tickG:
                instance.ticketG -= (int)amount;
                break;
            case InGameCurrency.TransCrystal:
                instance.TransCrystal -= amount;
                break;
            case InGameCurrency.Peeling:
                instance.Peeling -= (int)amount;
                break;
        }

        if (instance.coin < 0) {
            instance.coin = 0;
        }

        if (PXHUD.instance != null) {
            PXHUD.instance.AllUpdateHUD();
        }
    }

    /// <summary>
    /// Adds the amount to the chosen balance with no upper limit, then refreshes the HUD if it
    /// exists.
    /// </summary>
    public static void earnCurrency(InGameCurrency currency, int amount) {
        switch (currency) {
            case InGameCurrency.coin:
                instance.coin += amount;
                break;
            case InGameCurrency.credit:
                instance.credit += amount;
                break;
            case InGameCurrency.gem:
                instance.gem += amount;
                break;
            case InGameCurrency.tickC:
                instance.ticketC += amount;
                break;
            case InGameCurrency.tickG:
                instance.ticketG += amount;
                break;
            case InGameCurrency.TransCrystal:
                instance.TransCrystal += amount;
                break;
            case InGameCurrency.Peeling:
                instance.Peeling += amount;
                break;
        }


        if (PXHUD.instance != null) {
            PXHUD.instance.AllUpdateHUD();
        }
    }
    /// <summary>
    /// coin and TransCrystal take the full long value; the other currencies are narrowed with an
    /// (int) cast before adding.
    /// </summary>
    public static void earnCurrency(InGameCurrency currency, long amount) {
        switch (currency) {
            case InGameCurrency.coin:
                instance.coin += amount;
                break;
            case InGameCurrency.credit:
                instance.credit += (int)amount;
                break;
            case InGameCurrency.gem:
                instance.gem += (int)amount;
                break;
            case InGameCurrency.tickC:
                instance.ticketC += (int)amount;
                break;
            case InGameCurrency.tickG:
                instance.ticketG += (int)amount;
                break;
            case InGameCurrency.TransCrystal:
                instance.TransCrystal += amount;
                break;
            case InGameCurrency.Peeling:
                instance.Peeling += (int)amount;
                break;
        }


        if (PXHUD.instance != null) {
            PXHUD.instance.AllUpdateHUD();
        }
    }

    /// <summary>
    /// For integer currencies the (int) cast truncates toward zero, so earning 3.7 gems adds 3.
    /// coin and TransCrystal keep the fraction.
    /// </summary>
    public static void earnCurrency(InGameCurrency currency, double amount) {
        switch (currency) {
            case InGameCurrency.coin:
                instance.coin += amount;
                break;
            case InGameCurrency.credit:
                instance.credit += (int)amount;
                break;
            case InGameCurrency.gem:
                instance.gem += (int)amount;
                break;
            case InGameCurrency.tickC:
                instance.ticketC += (int)amount;
                break;
            case InGameCurrency.tickG:
                instance.ticketG += (int)amount;
                break;
            case InGameCurrency.TransCrystal:
                instance.TransCrystal += amount;
                break;
            case InGameCurrency.Peeling:
                instance.Peeling += (int)amount;
                break;
        }


        if (PXHUD.instance != null) {
            PXHUD.instance.AllUpdateHUD();
        }
    }

    //存檔
    public static void save(bool _saveMustBe = false) {
        // When the controller's savePxDataTest returns true, nothing is written unless _saveMustBe
        // forces the save.
        if (PxTapGameControl.instance.savePxDataTest() == true && _saveMustBe == false)
            return;
        JSONClass json = new JSONClass();
        // A hero with no level or damage is not serialized. Instead the last local snapshot in
        // PlayerPrefs "data" is parsed and passed on, so that state does not replace the stored
        // snapshot.
        if (PxTapGameControl.instance.m_CharacterLV <= 0 || HeroForm.instance.GetDMG() <= 0)
        {
            PxTapGameControl.DeBug("上傳舊資料");
            json = (JSONClass)JSONNode.Parse(PlayerPrefs.GetString("data"));
        }
        else
        {
            // Same top-level layout as cloudDataSave and SaveJson, minus the "hash" key;
            // cloudDataLoad reads these key names back.
            json["saveVersion"].AsInt = 1;
            json["playerID"] = instance.playerID;
            json["playerName"] = instance.playerName;
            json["fbID"] = instance.fbID;
            json["googleID"] = instance.googleID;
            json["level"].AsInt = (int)instance.level;
            json["xp"].AsInt = (int)instance.xp;
            json["coin"].AsDouble = (double)instance.coin;
            json["credit"].AsInt = (int)instance.credit;
            json["gem"].AsInt = (int)instance.gem;
            json["ticketC"].AsInt = (int)instance.ticketC;
            json["ticketG"].AsInt = (int)instance.ticketG;
            json["TransCrystal"].AsDouble = (double)instance.TransCrystal;
            json["characterform"] = GetCharacter();
            json["petform"] = GetPet();
            json["NowLevel"].AsInt = (int)instance.NowLevel;
            json["Vip"].AsInt = (int)instance.isVIP;
            // Server time, not device time, in the fixed pattern MM-dd-yyyy HH:mm:ss.
            json["timeStamp"] = ZallaDexLogin.GameServer.ServerTime.ToString("MM-dd-yyyy HH:mm:ss");
            // 存放資料
            json["sound"].AsFloat = SystemSettings.SettingData.instance.sfxVolume;
            json["music"].AsFloat = SystemSettings.SettingData.instance.musicVolume;
            json["sensitivity"].AsFloat = SystemSettings.SettingData.instance.sensitivity;
            json["shake"].AsInt = SystemSettings.SettingData.instance.shake;
            json["lang"] = SystemSettings.SettingData.instance.language;
        }
        // Written on both branches. "pid" is read again by cloudDataLoad when it files a report
        // about a damaged record.
        PlayerPrefs.SetString("pid", ZallaDexLogin.GameServer.playerInfo.id.ToString());
        PlayerPrefs.SetString("lang", SystemSettings.SettingData.instance.language);
        PlayerPrefs.SetFloat("sound", SystemSettings.SettingData.instance.sfxVolume);
        PlayerPrefs.SetFloat("music", SystemSettings.SettingData.instance.musicVolume);
        // The local copy is updated before the controller and the cloud upload see the JSON, so
        // the "data" fallback in cloudDataLoad reflects this save.
        PlayerPrefs.SetString("data", json.ToString());

          // The controller receives the same JSON and the force flag that came into save.
          PxTapGameControl.instance.savePxData(json, _saveMustBe);
          // A broken state (no level or damage) is not uploaded, so the server keeps its last good save.
          if (PxTapGameControl.instance.m_CharacterLV > 0 && HeroForm.instance.GetDMG() > 0)
              cloudDataSave(_saveMustBe);
        // The snapshot is written once more, and any exception from this write is swallowed so
        // that save does not throw at its last step.
        try {
            PlayerPrefs.SetString("data", json.ToString());
        } catch
        {
        }
    }

    /// <summary>
    /// Writes six values per pet slot, with the slot index as a suffix: slot 2 gives "lv2",
    /// "skillcount2", "state2", "evo2", "reborntime2" and "strengthencount2". cloudDataLoad reads
    /// the same keys back into PetForm's arrays for slots 0 to m_PetMax - 1.
    /// </summary>
    public static JSONClass GetPet() {
        JSONClass json = new JSONClass();
        json["count"].AsInt = PxTapGameControl.instance.m_PetCount;
        for (int i = 0; i < PetForm.m_PetMax; i++) {
            json["lv" + i.ToString()].AsInt = PetForm.instance.GetLv(i);
            json["skillcount" + i.ToString()].AsInt = PetForm.instance.GetSkillCount(i);
            json["state" + i.ToString()].AsInt = PetForm.instance.GetPetState(i);
            json["evo" + i.ToString()].AsInt = PetForm.instance.GetEvolution(i);
            json["reborntime" + i.ToString()] = PetForm.instance.GetRebornTime(i);
            json["strengthencount" + i.ToString()].AsInt = PetForm.instance.GetStrengthenCount(i);
        }
        return json;
    }

    /// <summary>
    /// Builds the "characterform" node. Every key here has a matching read in cloudDataLoad, so a
    /// key renamed here must also be renamed there.
    /// </summary>
    public static JSONClass GetCharacter() {
        JSONClass json = new JSONClass();
        json["lv"].AsInt = PxTapGameControl.instance.m_CharacterLV;
        json["heronumber"].AsInt = PxTapGameControl.instance.m_Character;
        json["dmg"].AsDouble = HeroForm.instance.GetDMG();
        json["spendcoin"].AsDouble = HeroForm.instance.m_SpendCoin;

        // Writes "heros0" to "heros4"; the first is written as true regardless of the Heros array.
        for (int i = 0; i < 5; i++) {
            if (i == 0)
                json["heros" + i.ToString()].AsBool = true;
            else
                json["heros" + i.ToString()].AsBool = PXSave.instance.Heros[i];
        }

        // 英雄技能
        for (int i = 0; i < 6; i++) {
            // Skill keys are 1-based: skill index 0 is written as "skill1state", "skill1lv",
            // "skill1cdover" and "skill1sddition". The spelling "sddition" must match the load
            // side.
            json["skill" + (i + 1) + "state"].AsInt = HeroSkillForm.instance.GetSkillState(i);
            json["skill" + (i + 1) + "lv"].AsInt = HeroSkillForm.instance.GetSkillLv(i);
            json["skill" + (i + 1) + "cdover"] = HeroSkillForm.instance.GetUsageTime(i);
            json["skill" + (i + 1) + "sddition"].AsFloat = HeroSkillForm.instance.m_HeroAddition[i];
        }
        // 全域技能
        json["fs"].AsInt = OtherSkillForm.GetSkillState(0);
        // The two shared skills use the short keys fs and gs for state and fu and gu for usage; on
        // load they go into OtherSkillForm.instance slots 0 and 1.
        json["gs"].AsInt = OtherSkillForm.GetSkillState(1);
        json["fu"] = OtherSkillForm.GetSkillUsage(0);
        json["gu"] = OtherSkillForm.GetSkillUsage(1);
        json["changeskill"].AsInt = HeroSkillForm.instance.m_ChangeHeroState;
        json["changeskillcdover"] = HeroSkillForm.instance.m_ChangeHeroUsageTime;
        //人物點數
        json["levelpoint"].AsInt = PxTapGameControl.instance.m_LevelPoint;
        //倍本時間
        json["dbh"].AsInt = PXSave.instance.DBH;
        // 戒子
        if (PxTapGameControl.instance.m_PetUPWeapon > 0)
            json["puw"].AsInt = PxTapGameControl.instance.m_PetUPWeapon;
        // As with "puw" above, each item count is written only when it is positive. On load a
        // value is assigned only when positive, so a zero count leaves the controller's current
        // value as it was.
        if (PxTapGameControl.instance.m_CashItem01 > 0)
            json["chi1"].AsInt = PxTapGameControl.instance.m_CashItem01;
        if (PxTapGameControl.instance.m_CashItem02 > 0)
            json["chi2"].AsInt = PxTapGameControl.instance.m_CashItem02;
        if (PxTapGameControl.instance.m_CashItem03 > 0)
            json["chi3"].AsInt = PxTapGameControl.instance.m_CashItem03;
        if (PxTapGameControl.instance.m_CashItem04 > 0)
            json["chi4"].AsInt = PxTapGameControl.instance.m_CashItem04;
        if (PxTapGameControl.instance.m_CashItem05 > 0)
            json["chi5"].AsInt = PxTapGameControl.instance.m_CashItem05;
        if (PxTapGameControl.instance.m_CashItem06 > 0)
            json["chi6"].AsInt = PxTapGameControl.instance.m_CashItem06;
        // The four expiry times are stored as DateTime.ToString() text and parsed back with
        // Convert.ToDateTime, so both sides run under the same culture settings.
        json["dbr"] = PxTapGameControl.instance.m_DoubleRewardsOverTime.ToString();
        json["cspndot"] = PxTapGameControl.instance.m_CashSkillPetNotDeathOverTime.ToString();
        json["cstot"] = PxTapGameControl.instance.m_CashSkillTouchOverTime.ToString();
        json["csbttot"] = PxTapGameControl.instance.m_CashSkillBakemonoTonTonOverTime.ToString();
        // 寵物技能
        json["nextafnumber"].AsInt = ArtifactForm.instance.GetNextNumber();
        json["afhavecount"].AsInt = ArtifactForm.instance.GetAFHaveCount();
        for (int i = 0; i < ArtifactForm.instance.GetAFHaveCount(); i++) {
            json["number" + i.ToString()] = ArtifactForm.instance.GetAFHave(i, 0);
            json["name" + i.ToString()] = ArtifactForm.instance.GetAFHave(i, 1);
            json["nowlv" + i.ToString()] = ArtifactForm.instance.GetAFHave(i, 2);
        }

        // 穿裝備
        for (int i = 0; i < 5; i++) {
            // The first digit is the equipment group and the second is the entry index, so
            // HeroForm.m_EM3xx[2] is saved as "puton32"; 6 groups × 5 entries give 30 keys.
            json["puton1" + i.ToString()] = HeroForm.m_EM1xx[i];
            json["puton2" + i.ToString()] = HeroForm.m_EM2xx[i];
            json["puton3" + i.ToString()] = HeroForm.m_EM3xx[i];
            json["puton4" + i.ToString()] = HeroForm.m_EM4xx[i];
            json["puton5" + i.ToString()] = HeroForm.m_EM5xx[i];
            json["puton6" + i.ToString()] = HeroForm.m_EM6xx[i];
        }

        // 裝備特升
        for (int i = 0; i < EquipmentFrom.instance.m_ResetTime.Length; i++) {
            // An empty reset time is saved as the text of default(DateTime), so the load side
            // always finds a parseable value.
            json["emlevelupcooltime" + i.ToString()] = (EquipmentFrom.instance.m_ResetTime[i] == string.Empty ? new DateTime().ToString() : EquipmentFrom.instance.m_ResetTime[i].ToString()); ;
        }
        // The number of AFlevelup, Skilllevelup and EMlevelup keys follows the current array
        // lengths in EquipmentFrom. Values are stored as text and read back with AsInt.
        for (int i = 0; i < EquipmentFrom.instance.m_AFPoints.Length; i++) {
            json["AFlevelup" + i.ToString()] = EquipmentFrom.instance.m_AFPoints[i].ToString();
        }
        for (int i = 0; i < EquipmentFrom.instance.m_SkillPoints.Length; i++) {
            json["Skilllevelup" + i.ToString()] = EquipmentFrom.instance.m_SkillPoints[i].ToString();
        }
        for (int i = 0; i < EquipmentFrom.instance.m_EMPoints.Length; i++) {
            json["EMlevelup" + i.ToString()] = EquipmentFrom.instance.m_EMPoints[i].ToString();
        }


        // record
        json["killbakemonocount"].AsDouble = PXSave.instance.KillBakemonoCount;
        // Lifetime records are stored as doubles; the integer ones (maxlevel, maxpetlv,
        // touchrewardcount) go through a float cast here and are read back with AsInt. TouchCount,
        // CritCount and TcCount are not saved here; UpdateStats fills them from server stats.
        json["killbosscount"].AsDouble = PXSave.instance.KillBossCount;
        json["killmoneycount"].AsDouble = PXSave.instance.KillMoneyBakemonoCount;
        json["skillcount"].AsDouble = PXSave.instance.SkillCount;
        json["maxlevel"].AsDouble = (float)PXSave.instance.MaxLevel;
        json["maxcoin"].AsDouble = PXSave.instance.MaxCoin;
        json["maxpetdps"].AsDouble = PXSave.instance.MaxPetDps;
        json["maxpetlv"].AsDouble = (float)PXSave.instance.MaxPetLv;
        json["touchrewardcount"].AsDouble = (float)PXSave.instance.TouchRewardCount;


        // Daily counters are written under "D"-prefixed keys, and cloudDataLoad reads the same
        // names back into the Daily_ fields.
        json["Dkillbakemonocount"].AsDouble = PXSave.instance.Daily_KillBakemonoCount;
        json["Dkillbosscount"].AsDouble = PXSave.instance.Daily_KillBossCount;
        json["Dkillmoneybakemonocount"].AsDouble = PXSave.instance.Daily_KillMoneyBakemonoCount;
        json["Dtouchcount"].AsDouble = PXSave.instance.Daily_TouchCount;
        json["Dcritcount"].AsDouble = PXSave.instance.Daily_CritCount;
        json["Dpetlevel"].AsDouble = PXSave.instance.Daily_PetLevel;
        json["Dtouchrwcount"].AsDouble = PXSave.instance.Daily_TouchRewardCount;

        // Off line time
        json["offlinecoin"] = PXSave.instance.OfflineCoin.ToString();

        // Always 1 in a save built here; cloudDataLoad copies it into LoadCheck.
        json["loadcheck"].AsInt = 1;

        return json;
    }

    /// <summary>
    /// Applies the server's stats JSON, which uses different key names from the save file ("pid",
    /// "HeroCount", "PrestigeCount", "TouchPowCount", "tickC"). A null argument leaves everything
    /// as it was.
    /// </summary>
    public static void UpdateStats(JSONClass json) {
        if (json == null) return;
        instance.playerID = json["pid"];
        instance.xp = json["xp"].AsInt;
        instance.coin = json["coin"].AsDouble;
        instance.gem = json["gem"].AsInt;
        instance.TransCrystal = json["TransCrystal"].AsDouble;
        instance.NowHeros = json["HeroCount"].AsInt;
        instance.Peeling = json["Peeling"].AsInt;

        instance.ReincarnCount = json["PrestigeCount"].AsDouble;
        instance.AllPetDeathCount = json["AllPetDeathCount"].AsDouble;

        instance.TouchCount = json["TouchCount"].AsDouble;
        instance.CritCount = json["TouchPowCount"].AsDouble;
        instance.TcCount = json["TopTransCrystal"].AsDouble;

        // Walks the server item list by key. Only the keys listed with an assignment update
        // controller fields; the first three are matched but do nothing, and any unlisted key is
        // ignored.
        for (int i = 0; i < ZallaDexLogin.GameServer.ItemList.Count; i++) {
            switch (ZallaDexLogin.GameServer.ItemList.getKeyAt(i)) {
                case "8":
                    break;
                case "9":
                    break;
                case "10":
                    break;
                case "11":
                    PxTapGameControl.instance.m_ItemPetUPWeapon = ZallaDexLogin.GameServer.ItemList[i].AsInt;
                    break;
                case "101":
                    PxTapGameControl.instance.m_ItemCashItem01 = ZallaDexLogin.GameServer.ItemList[i].AsInt;
                    break;
                case "111":
                    PxTapGameControl.instance.m_ItemCashItem02 = ZallaDexLogin.GameServer.ItemList[i].AsInt;
                    break;
                case "121":
                    PxTapGameControl.instance.m_ItemCashItem03 = ZallaDexLogin.GameServer.ItemList[i].AsInt;
                    break;
                case "131":
                    PxTapGameControl.instance.m_ItemCashItem04 = ZallaDexLogin.GameServer.ItemList[i].AsInt;
                    break;
                case "141":
                    PxTapGameControl.instance.m_ItemCashItem05 = ZallaDexLogin.GameServer.ItemList[i].AsInt;
                    break;
                case "151":
                    PxTapGameControl.instance.m_ItemCashItem06 = ZallaDexLogin.GameServer.ItemList[i].AsInt;
                    break;
            }
        }


        // Both ranking flags come straight from the stats JSON as integers.
        PxTapGameControl.instance.m_isRank = json["pstate"].AsInt;
        PxTapGameControl.instance.m_RankisStart = json["pstop"].AsInt;

        // Missing or unparseable text falls back to default(DateTime) instead of aborting the
        // whole update.
        try {
            instance.LastTransTime = Convert.ToDateTime(json["LastTransTime"]);
        } catch {
            instance.LastTransTime = new DateTime();
        }

        instance.ticketC = json["tickC"].AsInt;
        instance.ticketG = json["tickG"].AsInt;
        instance.tutorialStage = json["tutorialStage"].AsInt;
        instance.topPoint = json["topPoint"].AsInt;
        instance.topCoin = json["topCoin"].AsDouble;
        instance.win = json["win"].AsInt;
        instance.checkVail = json["checkVail"].AsInt;
    }

    /// <summary>
    /// Chooses the first key in each mall list that the server item list reports with a positive
    /// count, so the list order decides which boost wins. Both fields stay null when none is held.
    /// </summary>
    public void FetchItem() {

        coinUp = null;
        xpUp = null;

        for (int i = 0; i < P5UI_210_Mall.coinUp.Count; i++) {
            // The null test comes first so AsInt is read only from an entry that exists.
            if ((ZallaDexLogin.GameServer.ItemList[P5UI_210_Mall.coinUp[i]] != null) && (ZallaDexLogin.GameServer.ItemList[P5UI_210_Mall.coinUp[i]].AsInt > 0)) {
                coinUp = P5UI_210_Mall.coinUp[i];
                break;
            }
        }

        for (int i = 0; i < P5UI_210_Mall.xpUp.Count; i++) {
            if ((ZallaDexLogin.GameServer.ItemList[P5UI_210_Mall.xpUp[i]] != null) && (ZallaDexLogin.GameServer.ItemList[P5UI_210_Mall.xpUp[i]].AsInt > 0)) {
                xpUp = P5UI_210_Mall.xpUp[i];
                break;
            }
        }

    }

    /// <summary>
    /// Static, so it counts consecutive failed loads across requests, and Reset does not clear it.
    /// </summary>
    private static int LoadCount = 0;
    /// <summary>
    /// cloudDataLoad is the callback and decides whether to apply the result or request again.
    /// </summary>
    public static void cloudDataLoadRequest() {
        ZallaDexLogin.GameServer.downloadSave(cloudDataLoad);
    }
    /// <summary>
    /// Uses the same callback as the normal download; cloudDataLoad calls it once, when neither the
    /// cloud save nor the local "data" copy has a positive hero level and damage.
    /// </summary>
    public static void OldcloudDataLoadRequest() {
        ZallaDexLogin.GameServer.DownLoadOldSave(cloudDataLoad);
    }
    /// <summary>
    /// Callback for both download requests. Text starting with '{' is treated as plain JSON;
    /// anything else is decrypted with StringCipher first. A failed check or parse leads to another
    /// request or to the stored backup, and a save that passes is copied field by field into the
    /// game state.
    /// </summary>
    public static void cloudDataLoad(string err, string message) {

        if (err != null) PxTapGameControl.DeBug("讀取JSON紀錄失敗: " + err);
        if (message != null && err == null) PxTapGameControl.DeBug("讀取JSON紀錄成功: " + message);
        // Without a message there is nothing to apply and no retry is made, even if err was set.
        if (message == null) {
          return;
        }
        System.String res = message;
        System.String decryptedText;
        JSONClass json = new JSONClass();
        // The first character decides the format: a save starting with '{' is parsed directly, and
        // anything else goes through decryption.
        if (res[0] == '{') {
            try {
                json = (JSONClass)JSONNode.Parse(res);
                // For a versioned save, empty hash, saveVersion or characterform lv values throw
                // into the catch below, which requests the save again instead of applying it.
                if (json["saveVersion"].AsInt > 0) {
                    instance.playerID = json["playerID"];
                    instance.playerName = json["playerName"];

                    if (json["hash"] == null || json["hash"] == string.Empty || json["saveVersion"] == null || json["saveVersion"] == string.Empty || json["characterform"]["lv"] == null || json["characterform"]["lv"] == string.Empty)
                        throw new Exception();
                    // The raw accepted text is kept as "backup" for the encrypted branch's
                    // fallback.
                    PlayerPrefs.SetString("backup", res);
                } else {
                    PlayerPrefs.SetString("backup", res);
                }
            } catch {
                // 讓遊戲重新處理
                if (LoadCount >= LoadCountMax) {
                    TextEffect.Notice(TextLocalization.Language.text("reportFail"));
                    LoadCount = 0;
                } else {
                    LoadCount++;
                }
                cloudDataLoadRequest();

                return;
            }
        } else {
            try {
                // Decrypts and parses in one try, so a failure in either step lands in the same
                // fallback.
                decryptedText = GameSecurity.StringCipher.Decrypt(res);
                json = (JSONClass)JSONNode.Parse(decryptedText);
                PxTapGameControl.DeBug("Json decryptedString : " + decryptedText);
                if (json["saveVersion"].AsInt > 0) {
                    instance.playerID = json["playerID"];
                    instance.playerName = json["playerName"];

                    // Recomputes the hash from ID, name, coin and gem in the same order as
                    // cloudDataSave; changing that formula on one side needs the same change on
                    // the other. playerID and playerName have already been assigned even if this
                    // check throws.
                    if (json["hash"] != EncryptionHash.Md5Sum(instance.playerID + instance.playerName + json["coin"].AsDouble.ToString() + json["gem"].AsInt.ToString()))
                        throw new Exception();
                    PlayerPrefs.SetString("backup", res);
                } else {
                    PlayerPrefs.SetString("backup", res);
                }
            } catch {
                // On a failed decrypt, parse or hash check, the stored "backup" is decrypted
                // instead. If that works, its text also replaces the local "data" snapshot and the
                // load continues with it.
                if (PlayerPrefs.HasKey("backup")) {
                    message = PlayerPrefs.GetString("backup");

                    try {
                        decryptedText = GameSecurity.StringCipher.Decrypt(message);
                        json = (JSONClass)JSONNode.Parse(decryptedText);
                        PlayerPrefs.SetString("data", decryptedText);
                    } catch {
                        if (LoadCount >= LoadCountMax) {
                            TextEffect.Notice(TextLocalization.Language.text("reportFail"));
                            LoadCount = 0;
                        } else {
                            LoadCount++;
                        }
                        cloudDataLoadRequest();
                        return;
                    }
                } else {
                    // 讓遊戲重新處理
                    if (LoadCount >= LoadCountMax) {
                        TextEffect.Notice(TextLocalization.Language.text("reportFail"));
                        LoadCount = 0;
                    } else {
                        LoadCount++;
                    }
                    cloudDataLoadRequest();
                    return;
                }
            }
        }

        // Only JSON with a "lang" key is applied; anything else ends the load with no change.
        if (json != null && json["lang"] != null) {
             // When the server reports a player level above 0, the save must also show a positive
             // hero level and damage. If not, the local "data" snapshot is tried. If that also
             // fails, the first time asks for the old save and a later time files a report and
             // stops.
             if (ZallaDexLogin.GameServer.playerStats["myLv"].AsInt > 0) {
                PxTapGameControl.DeBug("第一階段檢測");
                if (json["characterform"]["lv"].AsInt <= 0 || json["characterform"]["dmg"].AsDouble <= 0) {
                    string JsonData = PlayerPrefs.GetString("data");
                    PxTapGameControl.DeBug("第一階段尚未通過 , 角色等級:" + json["characterform"]["lv"].AsInt + ", 點擊傷害:" + json["characterform"]["dmg"].AsDouble + ", 準備使用舊資料:" + JsonData);
                    // Replaces the downloaded JSON with the local snapshot, which is then checked
                    // the same way.
                    json = (JSONClass)JSONNode.Parse(JsonData);
                    if (json == null || json == string.Empty || json["characterform"]["lv"].AsInt <= 0 || json["characterform"]["dmg"].AsDouble <= 0) {
                        if (json != null && json != string.Empty) {
                            PxTapGameControl.DeBug("第二階段尚未通過 , 角色等級:" + json["characterform"]["lv"].AsInt + ", 點擊傷害:" + json["characterform"]["dmg"].AsDouble);
                        }
                        else {
                            PxTapGameControl.DeBug("第二階段尚未通過 , 舊資料為空");
                        }
                        // The old-save request is made at most once, because Cloudsupport stays
                        // true afterwards and Reset does not clear it. The next failure sends the
                        // report instead.
                        if (!Cloudsupport) {
                            Cloudsupport = true;
                            OldcloudDataLoadRequest();
                        }
                        else {
                            // The report includes the stored "pid"; OnQnASent restarts the game
                            // only if the report was sent without error.
                            ZallaDexLogin.GameServer.sendQnA(PlayerPrefs.GetString("pid") + " 玩家紀錄毀損,請協助進行記錄修復", OnQnASent);
                        }

                        return;
                    }
                }
            } else {
                // With no server level above 0, the hero checks are skipped and the save is
                // applied as it is.
                Debug.Log("這是怎麼一回事!?");
            }
            // 遊戲設定部分

            instance.playerID = json["playerID"];
            // From here every saved field is copied back; keys missing from an older save fall to
            // the defaults given below.
            instance.playerName = json["playerName"];
            instance.fbID = json["fbID"];
            instance.googleID = json["googleID"];
            instance.level = json["level"].AsInt;
            instance.xp = json["xp"].AsInt;
            instance.coin = json["coin"].AsDouble;
            instance.credit = json["credit"].AsInt;
            instance.gem = json["gem"].AsInt;
            instance.TransCrystal = json["TransCrystal"].AsDouble;
            instance.ticketC = json["ticketC"].AsInt;
            instance.ticketG = json["ticketG"].AsInt;
            instance.NowLevel = json["NowLevel"].AsInt;

            // Missing hero values fall back to hero number 0, level 1, damage 1 and spend cost 5.
            if (json["characterform"]["heronumber"] != string.Empty && json["characterform"]["heronumber"] != null)
                PxTapGameControl.instance.m_Character = json["characterform"]["heronumber"].AsInt;
            else PxTapGameControl.instance.m_Character = 0;
            if (json["characterform"]["lv"] != string.Empty && json["characterform"]["lv"]!=null)
                PxTapGameControl.instance.m_CharacterLV = json["characterform"]["lv"].AsInt;
            else PxTapGameControl.instance.m_CharacterLV = 1;
            if (json["characterform"]["dmg"] != string.Empty && json["characterform"]["dmg"] != null)
                HeroForm.instance.m_AttackDamage = json["characterform"]["dmg"].AsDouble;
            else
                HeroForm.instance.m_AttackDamage = 1;
            if (json["characterform"]["spendcoin"] != string.Empty && json["characterform"]["spendcoin"]!=null)
                HeroForm.instance.m_SpendCoin = json["characterform"]["spendcoin"].AsDouble;
            else
                HeroForm.instance.m_SpendCoin = 5;
            // Slot 0 is forced unlocked; another slot whose key is missing reads as locked.
            for (int i = 0; i < 5; i++) {
                if (i == 0)
                    instance.Heros[i] = true;
                else
                    instance.Heros[i] = json["characterform"]["heros" + i.ToString()] == null ? false : json["characterform"]["heros" + i.ToString()].AsBool;
            }
            // Skill slots use the same 1-based keys as GetCharacter, and a missing "sddition"
            // value defaults to 1.
            for (int i = 0; i < 6; i++) {
                HeroSkillForm.instance.m_SkillState[i] = json["characterform"]["skill" + (i + 1) + "state"].AsInt;
                HeroSkillForm.instance.m_SkillLv[i] = json["characterform"]["skill" + (i + 1) + "lv"].AsInt;
                HeroSkillForm.instance.m_UsageTime[i] = json["characterform"]["skill" + (i + 1) + "cdover"];
                HeroSkillForm.instance.m_HeroAddition[i] = (json["characterform"]["skill" + (i + 1) + "sddition"] == null || json["characterform"]["skill" + (i + 1) + "sddition"] == string.Empty) ? 1 : json["characterform"]["skill" + (i + 1) + "sddition"].AsFloat;
            }
            OtherSkillForm.instance.m_SkillState[0] = json["characterform"]["fs"].AsInt;
            OtherSkillForm.instance.m_SkillState[1] = json["characterform"]["gs"].AsInt;
            OtherSkillForm.instance.m_UsageTime[0] = json["characterform"]["fu"];
            OtherSkillForm.instance.m_UsageTime[1] = json["characterform"]["gu"];
            HeroSkillForm.instance.m_ChangeHeroState = json["characterform"]["changeskill"].AsInt;
            HeroSkillForm.instance.m_ChangeHeroUsageTime = json["characterform"]["changeskillcdover"];
            // 人物點數
            PxTapGameControl.instance.m_LevelPoint = json["characterform"]["levelpoint"].AsInt;
            instance.DBH = json["characterform"]["dbh"].AsInt;
            // 各種寵物裝備
            if (json["characterform"]["puw"].AsInt > 0)
                PxTapGameControl.instance.m_PetUPWeapon = json["characterform"]["puw"].AsInt;
            // Items are assigned only when the saved count is positive, matching GetCharacter,
            // which leaves out zero counts.
            if (json["characterform"]["chi1"].AsInt > 0)
                PxTapGameControl.instance.m_CashItem01 = json["characterform"]["chi1"].AsInt;
            if (json["characterform"]["chi2"].AsInt > 0)
                PxTapGameControl.instance.m_CashItem02 = json["characterform"]["chi2"].AsInt;
            if (json["characterform"]["chi3"].AsInt > 0)
                PxTapGameControl.instance.m_CashItem03 = json["characterform"]["chi3"].AsInt;
            if (json["characterform"]["chi4"].AsInt > 0)
                PxTapGameControl.instance.m_CashItem04 = json["characterform"]["chi4"].AsInt;
            if (json["characterform"]["chi5"].AsInt > 0)
                PxTapGameControl.instance.m_CashItem05 = json["characterform"]["chi5"].AsInt;
            if (json["characterform"]["chi6"].AsInt > 0)
                PxTapGameControl.instance.m_CashItem06 = json["characterform"]["chi6"].AsInt;

            // An empty or missing expiry becomes default(DateTime); otherwise the text written by
            // GetCharacter is parsed back.
            PxTapGameControl.instance.m_CashSkillTouchOverTime = (json["characterform"]["cstot"] == null || json["characterform"]["cstot"] == string.Empty) ? new DateTime() : Convert.ToDateTime(json["characterform"]["cstot"]);
            PxTapGameControl.instance.m_DoubleRewardsOverTime = (json["characterform"]["dbr"] == null || json["characterform"]["dbr"] == string.Empty) ? new DateTime() : Convert.ToDateTime(json["characterform"]["dbr"]);
            PxTapGameControl.instance.m_CashSkillPetNotDeathOverTime = (json["characterform"]["cspndot"] == null || json["characterform"]["cspndot"] == string.Empty) ? new DateTime() : Convert.ToDateTime(json["characterform"]["cspndot"]);
            PxTapGameControl.instance.m_CashSkillBakemonoTonTonOverTime = (json["characterform"]["csbttot"] == null || json["characterform"]["csbttot"] == string.Empty) ? new DateTime() : Convert.ToDateTime(json["characterform"]["csbttot"]);

            // 裝備
            ArtifactForm.instance.m_NextAFNumber = json["characterform"]["nextafnumber"].AsInt;
            // The count must be set before the loop, because the loop bound reads
            // GetAFHaveCount(). Rows at or beyond that count keep their old contents.
            ArtifactForm.instance.m_AFHaveCount = json["characterform"]["afhavecount"].AsInt;
            for (int i = 0; i < ArtifactForm.instance.GetAFHaveCount(); i++) {
                ArtifactForm.instance.m_AFHave[i, 0] = json["characterform"]["number" + i.ToString()];
                ArtifactForm.instance.m_AFHave[i, 1] = json["characterform"]["name" + i.ToString()];
                ArtifactForm.instance.m_AFHave[i, 2] = json["characterform"]["nowlv" + i.ToString()];
            }

            // 穿裝備
            for (int i = 0; i < 5; i++) {
                // Reads the same "puton" group-and-index keys that GetCharacter writes, for
                // example "puton32" into HeroForm.m_EM3xx[2].
                HeroForm.m_EM1xx[i] = json["characterform"]["puton1" + i.ToString()];
                HeroForm.m_EM2xx[i] = json["characterform"]["puton2" + i.ToString()];
                HeroForm.m_EM3xx[i] = json["characterform"]["puton3" + i.ToString()];
                HeroForm.m_EM4xx[i] = json["characterform"]["puton4" + i.ToString()];
                HeroForm.m_EM5xx[i] = json["characterform"]["puton5" + i.ToString()];
                HeroForm.m_EM6xx[i] = json["characterform"]["puton6" + i.ToString()];
            }
            // 裝備特升
            for (int i = 0; i < EquipmentFrom.instance.m_ResetTime.Length; i++) {
                // An empty or missing cooldown is stored as the text of default(DateTime), the
                // same placeholder GetCharacter writes.
                EquipmentFrom.instance.m_ResetTime[i] = ((json["characterform"]["emlevelupcooltime" + i.ToString()] == string.Empty || json["characterform"]["emlevelupcooltime" + i.ToString()] == null) ? new DateTime().ToString() : json["characterform"]["emlevelupcooltime" + i.ToString()]);
            }
            // Loop lengths come from the current EquipmentFrom arrays, so saved entries beyond
            // those lengths are not read.
            for (int i = 0; i < EquipmentFrom.instance.m_AFPoints.Length; i++) {
                EquipmentFrom.instance.m_AFPoints[i] = json["characterform"]["AFlevelup" + i.ToString()].AsInt;
            }
            for (int i = 0; i < EquipmentFrom.instance.m_SkillPoints.Length; i++) {
                EquipmentFrom.instance.m_SkillPoints[i] = json["characterform"]["Skilllevelup" + i.ToString()].AsInt;
            }
            for (int i = 0; i < EquipmentFrom.instance.m_EMPoints.Length; i++) {
                EquipmentFrom.instance.m_EMPoints[i] = json["characterform"]["EMlevelup" + i.ToString()].AsInt;
            }

            // Record
            instance.KillBakemonoCount = json["characterform"]["killbakemonocount"].AsDouble;
            // Integer-valued records are read with AsInt, and the others with AsDouble.
            instance.KillBossCount = json["characterform"]["killbosscount"].AsDouble;
            instance.KillMoneyBakemonoCount = json["characterform"]["killmoneycount"].AsDouble;
            instance.SkillCount = json["characterform"]["skillcount"].AsDouble;
            instance.MaxLevel = json["characterform"]["maxlevel"].AsInt;
            instance.MaxCoin = json["characterform"]["maxcoin"].AsDouble;
            instance.MaxPetDps = json["characterform"]["maxpetdps"].AsDouble;
            instance.MaxPetLv = json["characterform"]["maxpetlv"].AsInt;
            instance.TouchRewardCount = json["characterform"]["touchrewardcount"].AsInt;

            // Daily counters come back from the same "D"-prefixed keys that GetCharacter writes.
            instance.Daily_KillBakemonoCount = json["characterform"]["Dkillbakemonocount"].AsInt;
            instance.Daily_KillBossCount = json["characterform"]["Dkillbosscount"].AsInt;
            instance.Daily_KillMoneyBakemonoCount = json["characterform"]["Dkillmoneybakemonocount"].AsInt;
            instance.Daily_TouchCount = json["characterform"]["Dtouchcount"].AsInt;
            instance.Daily_CritCount = json["characterform"]["Dcritcount"].AsInt;
            instance.Daily_PetLevel = json["characterform"]["Dpetlevel"].AsInt;
            instance.Daily_TouchRewardCount = json["characterform"]["Dtouchrwcount"].AsInt;

            // Off line time
            instance.OfflineCoin = (json["characterform"]["offlinecoin"] == null || json["characterform"]["offlinecoin"] == string.Empty) ? new DateTime() : Convert.ToDateTime(json["characterform"]["offlinecoin"]);

            // VIP System
            instance.isVIP = (json["Vip"] == null || json["Vip"] == string.Empty) ? 0 : json["Vip"].AsInt;

            // 寵物部分

            PxTapGameControl.instance.m_PetCount = json["petform"]["count"].AsInt;
            // Pet slots are restored by index with the same suffixed keys GetPet writes, for every
            // slot up to PetForm.m_PetMax.
            for (int i = 0; i < PetForm.m_PetMax; i++) {
                PetForm.instance.m_Lv[i] = json["petform"]["lv" + i.ToString()].AsInt;
                PetForm.instance.m_SkillCount[i] = json["petform"]["skillcount" + i.ToString()].AsInt;
                PetForm.instance.m_State[i] = json["petform"]["state" + i.ToString()].AsInt;
                PetForm.instance.m_Evolution[i] = json["petform"]["evo" + i.ToString()].AsInt;
                PetForm.instance.m_RebornTime[i] = json["petform"]["reborntime" + i.ToString()];
                PetForm.instance.m_StrengthenCount[i] = json["petform"]["strengthencount" + i.ToString()].AsInt;
            }

            // Missing IDs are normalized to the empty string, matching the constructor's defaults.
            if (instance.fbID == null) {
                instance.fbID = string.Empty;
            }
            if (instance.googleID == null) {
                instance.googleID = string.Empty;
            }

            // Sound, music, shake, language and sensitivity are restored from the top level of the
            // save.
            SystemSettings.SettingData.instance.sfxVolume = json["sound"].AsFloat;
            SystemSettings.SettingData.instance.musicVolume = json["music"].AsFloat;
            SystemSettings.SettingData.instance.shake = json["shake"].AsInt;
            SystemSettings.SettingData.instance.language = json["lang"];
            SystemSettings.SettingData.instance.sensitivity = json["sensitivity"].AsFloat;
            instance.tutorialStage = json["tutorialStage"].AsInt;
            // Set last, together with saveJSON, so both reflect a load that reached the end.
            instance.LoadCheck = json["characterform"]["loadcheck"].AsInt;
            // Keeps the applied JSON on the instance; a later Reset discards it along with the
            // rest.
            instance.saveJSON = json;
        }
    }
    /// <summary>
    /// Records that the old-save request has already been tried once; static, so it outlives Reset.
    /// </summary>
    static bool Cloudsupport;
    /// <summary>
    /// After a damage report is sent, the state, server session and text effects are released and
    /// the "loading" scene is loaded again. If sending failed, nothing happens.
    /// </summary>
    static void OnQnASent(string error, string message) {
        if (error == null) {
            PXSave.Reset();
            ZallaDexLogin.GameServer.Release();
            TextEffect.Release();
            UnityEngine.SceneManagement.SceneManager.LoadScene("loading");
        }
    }
    /// <summary>
    /// Builds the full save with the same layout as SaveJson, adds the integrity hash and uploads
    /// it. cloudDataSaveReceive only logs the result.
    /// </summary>
    public static void cloudDataSave(bool mustSave = false) {
        JSONClass json = new JSONClass();
        json["saveVersion"].AsInt = 1;
        json["playerID"] = instance.playerID;
        json["playerName"] = instance.playerName;
        json["fbID"] = instance.fbID;
        json["googleID"] = instance.googleID;
        json["level"].AsInt = instance.level;
        json["xp"].AsInt = instance.xp;
        json["coin"].AsDouble = instance.coin;
        json["credit"].AsInt = instance.credit;
        json["gem"].AsInt = instance.gem;
        json["ticketC"].AsInt = instance.ticketC;
        json["ticketG"].AsInt = instance.ticketG;
        json["TransCrystal"].AsDouble = instance.TransCrystal;
        json["characterform"] = GetCharacter();
        json["petform"] = GetPet();
        json["NowLevel"].AsInt = instance.NowLevel;
        json["Vip"].AsInt = instance.isVIP;
        json["timeStamp"] = ZallaDexLogin.GameServer.ServerTime.ToString("MM-dd-yyyy HH:mm:ss");
        // 存放資料
        json["sound"].AsFloat = SystemSettings.SettingData.instance.sfxVolume;
        json["music"].AsFloat = SystemSettings.SettingData.instance.musicVolume;
        json["sensitivity"].AsFloat = SystemSettings.SettingData.instance.sensitivity;
        json["shake"].AsInt = SystemSettings.SettingData.instance.shake;
        json["lang"] = SystemSettings.SettingData.instance.language;

        // MD5 of ID, name, coin and gem joined as text: ID "id7", name "hero", 150 coins and 3
        // gems hash the string "id7hero1503", assuming coin prints as 150. cloudDataLoad
        // recomputes this for encrypted saves.
        json["hash"] = EncryptionHash.Md5Sum(instance.playerID + instance.playerName + instance.coin.ToString() + instance.gem.ToString());
        // 網路存檔
        ZallaDexLogin.GameServer.uploadSave(json.ToString(), cloudDataSaveReceive, mustSave);
    }

    /// <summary>
    /// Logs the upload outcome only; a failed upload is not retried here.
    /// </summary>
    public static void cloudDataSaveReceive(string err, string message) {
        if (err != null) PxTapGameControl.DeBug("上傳JSON紀錄失敗:\n" + err);
        if (message != null) PxTapGameControl.DeBug("上傳JSON紀錄成功:\n" + message);
    }



    /// <summary>
    /// Builds the same JSON as cloudDataSave, hash included, and returns it without uploading or
    /// writing PlayerPrefs.
    /// </summary>
    public static JSONClass SaveJson() {
        JSONClass json = new JSONClass();
        json["saveVersion"].AsInt = 1;
        json["playerID"] = instance.playerID;
        json["playerName"] = instance.playerName;
        json["fbID"] = instance.fbID;
        json["googleID"] = instance.googleID;
        json["level"].AsInt = instance.level;
        json["xp"].AsInt = instance.xp;
        json["coin"].AsDouble = instance.coin;
        json["credit"].AsInt = instance.credit;
        json["gem"].AsInt = instance.gem;
        json["ticketC"].AsInt = instance.ticketC;
        json["ticketG"].AsInt = instance.ticketG;
        json["TransCrystal"].AsDouble = instance.TransCrystal;
        json["characterform"] = GetCharacter();
        json["petform"] = GetPet();
        json["NowLevel"].AsInt = instance.NowLevel;
        json["Vip"].AsInt = instance.isVIP;
        json["timeStamp"] = ZallaDexLogin.GameServer.ServerTime.ToString("MM-dd-yyyy HH:mm:ss");
        // 存放資料
        json["sound"].AsFloat = SystemSettings.SettingData.instance.sfxVolume;
        json["music"].AsFloat = SystemSettings.SettingData.instance.musicVolume;
        json["sensitivity"].AsFloat = SystemSettings.SettingData.instance.sensitivity;
        json["shake"].AsInt = SystemSettings.SettingData.instance.shake;
        json["lang"] = SystemSettings.SettingData.instance.language;

        json["hash"] = EncryptionHash.Md5Sum(instance.playerID + instance.playerName + instance.coin.ToString() + instance.gem.ToString());
        return json;
    }

    public static void SetGameSpeed(float speed) {
        Time.timeScale = 1f;
    }

    /// <summary>
    /// Static counters such as LoadCount and Cloudsupport are not touched. The new object's
    /// constructor also resets the hero level and attack damage to 1.
    /// </summary>
    public static void Reset() {
        _instance = new PXSave();
    }
}
