/*
 * Drives the side panels as a player would: each test starts a new player through NewPlayer, adds
 * currencies directly with PXSave.earnCurrency, then clicks objects by path and waits in simulated
 * seconds before it reads labels and game fields. The path constants prefix the objects that sit
 * under the battle control, the features panel and its fields. Shown checks whether a path
 * resolves at all, and Printed captures what the game logs during one command. Most tests read the
 * coin, gem and crystal labels only after a short wait, which gives the HUD time to catch up.
 */
using Play;
using UnityEngine;
using Xunit;

/// <summary>The side panels: menu tabs, hero, pets, artifacts, equipment, paid items, the mall.</summary>
public class PanelTests : GameTest
{
    /// <summary>
    /// Prefix for labels under the battle control, such as the level progress label that reads "1 /
    /// 10" after the first kill.
    /// </summary>
    const string Ctl = "m_Clontrol/";
    const string Fp = "m_FeaturesPanelUI/";
    /// <summary>
    /// Hero nests the character skill field inside the features panel, so Hero + "m_HeroItem/m_Lv"
    /// names the hero's level label in that field.
    /// </summary>
    const string Hero = Fp + "m_CharacterSkillField/";

    /// <summary>
    /// Shortcut to the game singleton, whose fields (m_Battle, m_Crit, the cash skill end times)
    /// the tests read and set directly.
    /// </summary>
    static PxTapGameControl Game { get { return PxTapGameControl.instance; } }

    /// <summary>
    /// True when Host.Find returns an object for the path; the tests assert false once a panel or
    /// effect has been closed or hidden.
    /// </summary>
    static bool Shown(string path)
    {
        return Host.Find(path) != null;
    }

    /// <summary>What the game logs while the command runs.</summary>
    string Printed(string command)
    {
        // The writer is swapped in before Debug.Quiet is cleared, so that every log line of the
        // command lands in it.
        var log = new System.IO.StringWriter();
        System.IO.TextWriter console = System.Console.Out;
        System.Console.SetOut(log);
        Debug.Quiet = false;
        // Run still asserts that Engine.Errors stays empty. The finally block restores the console
        // and quiet mode even when that assertion throws, so later tests do not write to a dropped
        // writer.
        try { Run(command); }
        finally { Debug.Quiet = true; System.Console.SetOut(console); }
        return log.ToString();
    }

    [Fact]
    public void MenuTabsShowOneFieldAndToggleThePanel()
    {
        NewPlayer();
        // The hero tab is open from the start, so it comes last.
        string[] tabs = { "m_PetUIMenuBut", "m_AFUIMenuBut", "m_OtUIMenuBut", "m_EmUIMenuBut", "m_ChUIMenuBut" };
        string[] fields = { "m_SummonPetField", "m_ArtifactField", "m_OtherItemField", "m_EquipmentField", "m_CharacterSkillField" };
        for (int t = 0; t < tabs.Length; t++)
        {
            Run("click " + tabs[t]);
            // Exactly one field may be shown per tab: the matching index must be present and all
            // four others absent.
            for (int f = 0; f < fields.Length; f++)
                Assert.Equal(f == t, Shown(Fp + fields[f]));
        }
        // Clicking the tab of the field that is already open hides the whole features panel.
        Run("click m_ChUIMenuBut");
        Assert.False(Shown("m_FeaturesPanelUI"));
        // With the panel hidden, the buy button cannot be clicked, and Run returns the host's "no
        // active object" text instead.
        Assert.Contains("no active object", Run("click m_HeroItem/m_BuyBtn"));
        Run("click m_ChUIMenuBut");
        Assert.True(Shown(Fp + "m_CharacterSkillField"));
        Run("click m_CloseFeaturesBtn");
        Assert.False(Shown("m_FeaturesPanelUI"));
        // The paid items tab holds the battle report while it is open.
        Run("click m_OtUIMenuBut");
        // Opening the paid items tab switches the battle report off; closing it by its own tab
        // turns the report back on.
        Assert.Equal(PxTapGameControl.BattleReport.Off, Game.m_Battle);
        Run("click m_OtUIMenuBut");
        Assert.Equal(PxTapGameControl.BattleReport.On, Game.m_Battle);
        // Its close button gives the report back as well.
        Run("click m_OtUIMenuBut", "click m_CloseFeaturesBtn");
        Assert.Equal(PxTapGameControl.BattleReport.On, Game.m_Battle);
    }

    [Fact]
    public void HeroLevelsAreBoughtByTheChosenMultiplierWhileCoinPays()
    {
        NewPlayer();
        // One level from the start leaves 995 coins, so the step from level 1 to 2 cost 5. The
        // wait lets the HUD coin label refresh.
        Run("click m_HeroItem/m_BuyBtn", "wait 0.3");
        Assert.Equal("Lv 2", Label(Hero + "m_HeroItem/m_Lv"));
        Assert.Equal("995", Label("PXHUD/m_CoinValue[0]"));
        // The multiplier button changes what the buy button shows and buys: its top label now
        // reads "Lv +10".
        Run("click m_CharacterSkillField/BuyLevelxN/levelx10Btn");
        Assert.Equal("Lv +10", Label(Hero + "m_HeroItem/m_BuyBtn/m_LevelTop"));
        Run("click m_HeroItem/m_BuyBtn");
        Assert.Equal("Lv 12", Label(Hero + "m_HeroItem/m_Lv"));
        // A hundred levels cost more than the coins: nothing is bought.
        Run("click m_CharacterSkillField/BuyLevelxN/levelx100Btn", "click m_HeroItem/m_BuyBtn");
        Assert.Equal("Lv +100", Label(Hero + "m_HeroItem/m_BuyBtn/m_LevelTop"));
        Assert.Equal("Lv 12", Label(Hero + "m_HeroItem/m_Lv"));
        // Ten levels took the coins from 995 to 919, a cost of 76. A hundred levels cost more than
        // 919, so the whole purchase is refused rather than cut short.
        Assert.Equal(919, PXSave.instance.coin, 0);
        // Max buys what the coins pay for.
        Run("click m_CharacterSkillField/BuyLevelxN/levelxMaxBtn");
        // Max works out the largest count the 919 coins pay for, here 27 levels. Buying them
        // leaves 25 coins and takes the hero from 12 to 39.
        Assert.Equal("Lv +27", Label(Hero + "m_HeroItem/m_BuyBtn/m_LevelTop"));
        Run("click m_HeroItem/m_BuyBtn", "wait 0.3");
        Assert.Equal("Lv 39", Label(Hero + "m_HeroItem/m_Lv"));
        Assert.Equal("89", Label(Hero + "m_HeroItem/m_Damage"));
        Assert.Equal("25", Label("PXHUD/m_CoinValue[0]"));
    }

    [Fact]
    public void HeroSkillsAreLearnedThenCastForTheirDurationAndCooldown()
    {
        NewPlayer();
        PXSave.earnCurrency(InGameCurrency.coin, 5000);
        Run("click m_CharacterSkillField/BuyLevelxN/levelx10Btn");
        // Five buys of ten lift the hero from level 1 to 51 before the first two skills are
        // learned.
        for (int i = 0; i < 5; i++) Run("click m_HeroItem/m_BuyBtn");
        Run("click m_HeroSkillItem[0]/m_BuyBtn", "click m_HeroSkillItem[1]/m_BuyBtn");
        Assert.Equal("Lv 1", Label(Hero + "m_HeroSkillItem[1]/m_Lv"));
        // The strike kills the first monster at once and cools down for ten minutes.
        Run("click m_HeroSkill[0]", "wait 1");
        Assert.Equal("1 / 10", Label(Ctl + "m_LevelPointLabel"));
        // Ten minutes is 600 s; after the second waited, the label shows 598.
        Assert.Equal("598", Label("m_HeroSkill[0]/m_TimeTxt"));
        // The crit buff holds for 30 s, then cools down.
        float crit = Game.m_Crit;
        // At 29 s the 30 s crit buff still holds; two seconds later it has gone and the cooldown
        // label is running.
        Run("click m_HeroSkill[1]", "wait 29");
        // Compared to three decimals, because the buff adds 0.05 as a float.
        Assert.Equal(crit + 0.05f, Game.m_Crit, 3);
        Run("wait 2");
        Assert.Equal(crit, Game.m_Crit, 3);
        Assert.Equal("898", Label("m_HeroSkill[1]/m_TimeTxt"));
        // 1 + 29 + 2 + 570 = 602 s have now passed since the strike, so its ten-minute cooldown is
        // over: the label is empty and the skill state is 1.
        Run("wait 570");
        Assert.Equal("", Label("m_HeroSkill[0]/m_TimeTxt"));
        Assert.Equal(1, HeroSkillForm.instance.GetSkillState(0));
        // Friend and guild help raise the monsters' coin for 30 s and count towards their level.
        Run("click m_FriendSkill", "click m_GuildSkill");
        // Each help multiplies the monsters' coin by 1.1 while it runs.
        Assert.Equal(1.1f, OtherSkillForm.GetSkillUtility(0));
        Assert.Equal(1.1f, OtherSkillForm.GetSkillUtility(1));
        // A use while it runs is refused; the third use reaches level 2.
        Run("wait 31", "click m_FriendSkill", "click m_FriendSkill");
        Assert.Equal("Lv 1", Label(Ctl + "m_FriendSkill/m_Lv"));
        Run("wait 31");
        // Once the second use has run out, the multiplier is back to 1 and the third click is
        // accepted, which reaches level 2.
        Assert.Equal(1f, OtherSkillForm.GetSkillUtility(0));
        Run("click m_FriendSkill");
        Assert.Equal("Lv 2", Label(Ctl + "m_FriendSkill/m_Lv"));
    }

    [Fact]
    public void TenThousandCrystalsUnlockThePaladinWhoCanThenBeChosen()
    {
        NewPlayer();
        PXSave.earnCurrency(InGameCurrency.TransCrystal, 10000);
        // The unlock is announced after a panel action, once 10000 crystals are held.
        Run("click m_CharacterSkillField/BuyLevelxN/levelx1Btn", "wait 0.5");
        Assert.Equal("Got Paladin", Label("TextEffect/m_Label"));
        Run("click heroListBtn");
        // Lock[1] still shows while Lock[2] is gone: only hero 2 is unlocked.
        Assert.True(Shown("m_HeroChange/m_Lock[1]"));
        Assert.False(Shown("m_HeroChange/m_Lock[2]"));
        // A locked hero cannot be chosen; the list stays open.
        Run("click m_HeroBtn[1]");
        Assert.True(Shown("m_HeroChange"));
        Run("click m_HeroBtn[2]", "wait 0.5");
        Assert.False(Shown("m_HeroChange"));
        Assert.True(Shown("m_AllCharacter[2]"));
        Assert.False(Shown("m_AllCharacter[0]"));
        Assert.Equal("Holy Light", Label(Hero + "m_HeroSkillItem[0]/m_Name"));
        // Choosing hero 2 swaps the character shown and the skill names, and it saves the choice
        // as NowHeros = 2.
        Assert.Equal(2, (int)PXSave.instance.NowHeros);
    }

    [Fact]
    public void PetsAreSummonedLevelledAndAttackTheMonster()
    {
        NewPlayer();
        Run("click m_PetUIMenuBut");
        // The second pet's row only appears once the first pet is summoned.
        Assert.False(Shown("m_SummonPetField/m_Item[1]"));
        Run("click m_Item[0]/m_BuyBtn", "wait 0.3");
        Assert.Equal("Lv 1", Label("m_Item[0]/m_Lv"));
        Assert.Equal("5", Label("PxTapGameControl/m_DPSTxt"));
        Assert.True(Shown("m_Pet[0]"));
        Assert.True(Shown("m_SummonPetField/m_Item[1]"));
        // The summon took 50 of the 1000 coins and gives 5 damage a second.
        Assert.Equal(950, PXSave.instance.coin, 0);
        // The pet alone kills the first monster (29 HP).
        Run("wait 7");
        Assert.Equal("1 / 10", Label(Ctl + "m_LevelPointLabel"));
        PXSave.earnCurrency(InGameCurrency.coin, 5000);
        Run("click m_SummonPetField/BuyLevelxN/levelx10Btn", "click m_Item[0]/m_BuyBtn", "wait 0.3");
        // Ten more levels make the pet level 11 at 55 DPS, 5 a level.
        Assert.Equal("Lv 11", Label("m_Item[0]/m_Lv"));
        Assert.Equal("55", Label("PxTapGameControl/m_DPSTxt"));
        Assert.Equal(2, PetForm.instance.GetPetState(0));
        // A pet boost strengthens one pet and names it.
        Game.ShowPetUP(1);
        Run("wait 0.1");
        // The boosted pet is picked inside the game, so it is found as the one whose strengthen
        // count became 1; the notice numbers pets from 1.
        int boosted = System.Array.IndexOf(PetForm.instance.m_StrengthenCount, 1);
        Assert.Equal("Pet boost No." + (boosted + 1) + " +1", Label("TextEffect/m_Label"));
    }

    const string AF = Fp + "m_ArtifactField/";

    [Fact]
    public void ArtifactsAreBoughtWithCrystalsRevealedAndReturnedForGems()
    {
        NewPlayer();
        Run("click m_AFUIMenuBut");
        // The first artifact costs 1 crystal, and with none held the purchase is refused with a
        // notice.
        Assert.Equal("1", Label(AF + "m_AFBuyItem/m_SpendTxt"));
        Run("click m_AFBuyItem");
        Assert.Equal("Not enough crystals", Label("TextEffect/m_Label"));
        PXSave.earnCurrency(InGameCurrency.TransCrystal, 10);
        Run("click m_AFBuyItem", "wait 0.5");
        Assert.Equal("[DFC400FF]New artifact![-]", Label("m_AFShow/m_AFName"));
        // After one purchase the next costs 3, and the crystals fall from 10 to 9.
        Assert.Equal("3", Label(AF + "m_AFBuyItem/m_SpendTxt"));
        Assert.True(Shown("m_AFShow/m_Gfx"));
        // The reveal effect runs for a few seconds before the artifact's real name replaces the
        // "New artifact" title.
        Run("wait 4");
        Assert.False(Shown("m_AFShow/m_Gfx"));
        Assert.Equal("[58C0FFFF]Hourglass[-]", Label("m_AFShow/m_AFName"));
        Run("click m_AFShow/m_BG");
        Assert.False(Shown("m_AFShow"));
        Assert.Equal("Lv 1", Label(AF + "m_AFItem[0]/m_Lv"));
        Assert.Equal("9", Label("PXHUD/m_AFValue[0]"));
        // Returning it refunds its crystals for 36 gems; without them it stays.
        Run("click m_AFItem[0]");
        Assert.Equal("Got 1", Label("AFInfo/m_ReturnAF"));
        Assert.Equal("36", Label("AFInfo/m_GemTxt"));
        Run("click AFInfo/m_Btn");
        Assert.Equal("Not enough gems", Label("TextEffect/m_Label"));
        Assert.Equal(1, ArtifactForm.instance.GetAFHaveCount());
        PXSave.earnCurrency(InGameCurrency.gem, 40);
        Run("click AFInfo/m_Btn", "wait 0.3");
        Assert.False(Shown("AFInfo"));
        Assert.False(Shown(AF + "m_AFItem[0]"));
        Assert.Equal("1", Label(AF + "m_AFBuyItem/m_SpendTxt"));
        Assert.Equal("10", Label("PXHUD/m_AFValue[0]"));
        // 40 gems less the 36 price leaves 4. The crystals go back to 10 and the next price back
        // to 1.
        Assert.Equal("4", Label("PXHUD/m_GemValue[0]"));
    }

    [Fact]
    public void AReturnedArtifactsPointsAreClearedAndTheLaterRowsKeepTheirs()
    {
        NewPlayer();
        PXSave.earnCurrency(InGameCurrency.TransCrystal, 10);
        PXSave.earnCurrency(InGameCurrency.gem, 100);
        // Two artifacts are bought for 1 + 3 crystals; each reveal is waited out and dismissed
        // before the next purchase.
        Run("click m_AFUIMenuBut", "click m_AFBuyItem", "wait 5", "click m_AFShow/m_BG", "click m_AFBuyItem", "wait 5", "click m_AFShow/m_BG");
        // Points as the level-up panel spends them, on both rows.
        EquipmentFrom.instance.m_AFPoints[0] = 2;
        EquipmentFrom.instance.m_AFPoints[1] = 1;
        // The artifact of row 1 is noted, so that the test can check that it moves up into row 0
        // once row 0 is returned.
        string second = ArtifactForm.instance.GetAFHave(1, 0);
        Run("click m_AFItem[0]", "click AFInfo/m_Btn", "wait 0.3");
        Assert.Equal(second, ArtifactForm.instance.GetAFHave(0, 0));
        // The later row's point moves up with its artifact, and the row left over is cleared to 0.
        Assert.Equal(1, EquipmentFrom.instance.m_AFPoints[0]);
        Assert.Equal(0, EquipmentFrom.instance.m_AFPoints[1]);
    }

    [Fact]
    public void AReturnedArtifactTakesItsBonusAway()
    {
        NewPlayer();
        PXSave.earnCurrency(InGameCurrency.coin, 1000);
        PXSave.earnCurrency(InGameCurrency.TransCrystal, 1);
        PXSave.earnCurrency(InGameCurrency.gem, 36);
        Run("click m_CharacterSkillField/BuyLevelxN/levelx10Btn", "click m_HeroItem/m_BuyBtn", "click m_HeroSkillItem[0]/m_BuyBtn");
        // The Hourglass shortens Blade Rush's ten-minute cooldown by 5%.
        Run("click m_AFUIMenuBut", "click m_AFBuyItem", "wait 4", "click m_HeroSkill[0]", "wait 1");
        Assert.Equal("568", Label("m_HeroSkill[0]/m_TimeTxt"));
        // After the return the same cast shows 598 again, and no artifact damage is left.
        Run("wait 570", "click m_AFItem[0]", "click AFInfo/m_Btn", "click m_HeroSkill[0]", "wait 1");
        Assert.Equal("598", Label("m_HeroSkill[0]/m_TimeTxt"));
        Assert.Equal(0, ArtifactForm.instance.GetAllAFDPS());
    }

    const string EM = Fp + "m_EquipmentField/";

    [Fact]
    public void EquipmentIsBoughtRevealedEquippedAndTotalled()
    {
        NewPlayer();
        Run("click m_EmUIMenuBut");
        // A new player starts with a total gear level of 2.
        Assert.Equal("Total gear level : 2", Label(EM + "m_AllEMLevel"));
        // The shop is open after the check-in; a box of one costs 30 gems.
        Run("click m_BuyOneBtn");
        Assert.Equal("Not enough gems", Label("TextEffect/m_Label"));
        PXSave.earnCurrency(InGameCurrency.gem, 30);
        // The 30 gem box spends all 30 gems; the revealed item is clicked to show its info.
        Run("click m_BuyOneBtn", "wait 1", "click m_EarnEM/m_Item[0]");
        Assert.Equal("Got 1 gear", Label("m_EarnEM/m_title"));
        Assert.Equal("Lv 1", Label("m_EmInfo/m_Lv"));
        Assert.Equal(0, (int)PXSave.instance.gem);
        Run("click m_EmShopUI/m_CloseBtn");
        Assert.Equal("Total gear level : 3", Label(EM + "m_AllEMLevel"));
        // The fold-out menu opens to full height, opens the stock and folds away.
        Run("click m_EmListBtn", "wait 0.5");
        Assert.True(Shown("m_EmListUI"));
        // After the fold-out animation the menu stands at full height, with y scale 1.
        Assert.Equal(1f, Host.Find("m_EmListUI").transform.localScale.y);
        Run("click m_EmStockBtn", "wait 0.5");
        Assert.False(Shown("m_EmListUI"));
        Assert.Equal("Damage+1%", Label("m_EmStockUI/m_AllAby"));
        // The box held treasure gear 407: its page lists it second; choosing it wears it.
        Run("click m_EqBtn[3]", "click m_EmStockUI/m_EqItem[1]");
        Assert.Equal("407", HeroForm.m_EM4xx[0]);
        Assert.Equal("407", Host.Find("m_EqBtnIcon[3]").GetComponent<UISprite>().spriteName);
        Assert.True(Shown("m_EqItem[1]/m_PutOn"));
        Assert.False(Shown("m_EqItem[0]/m_PutOn"));
        Assert.Equal("Treasure coins +1%", Label("m_EmStockUI/m_AllAby"));
        Assert.Contains("Normal gear:1,Rare gear:0,Legend gear:0", Printed("click m_FBShare"));
        Run("click m_EmListBtn", "wait 0.5", "click m_EmStateBtn");
        Assert.Equal("Total gear level : 3", Label("m_EmStateUI/m_AllLv"));
        Assert.Equal("Treasure coins +1%", Label("m_EmStateUI/m_MoneyCoin"));

        // Closed with the panel while open, or while it folds, the menu opens again after.
        Run("wait 0.5", "click m_EmListBtn", "wait 0.5", "click m_CloseFeaturesBtn", "click m_EmUIMenuBut", "click m_EmListBtn", "wait 0.5");
        Assert.True(Shown("m_EmListUI"));
        Run("click m_CloseFeaturesBtn", "click m_EmUIMenuBut", "click m_EmListBtn", "click m_CloseFeaturesBtn", "click m_EmUIMenuBut", "click m_EmListBtn", "wait 0.5");
        Assert.True(Shown("m_EmListUI"));
    }

    [Fact]
    public void EquipmentPointsAreSpentOnlyWhileTheyRemain()
    {
        NewPlayer();
        PXSave.earnCurrency(InGameCurrency.gem, 1400);
        Run("click m_EmUIMenuBut");
        // Five boxes of ten bring the gear level past 50: one point of each kind.
        Run("click m_EmListBtn", "wait 0.5", "click m_EmShopBtn", "wait 0.5");
        for (int i = 0; i < 5; i++)
            Run("click m_BuyTenBtn", "wait 12");
        Run("click m_EmShopUI/m_CloseBtn");
        Assert.Equal("Points left:1", Label(EM + "m_EMFreeUpValue"));
        Assert.Equal("Next level : 100", Label(EM + "m_nextLevel"));
        // With one point left, the first button spends it and the second finds none, hence "+1"
        // and "+0".
        Run("click m_SetEMPointsBtn", "click m_EMlevelUpUI/m_Btn[0]", "click m_EMlevelUpUI/m_Btn[1]");
        Assert.Equal("+1", Label("m_EMlevelUpUI/m_Btn[0]/m_Txt[0]"));
        Assert.Equal("+0", Label("m_EMlevelUpUI/m_Btn[1]/m_Txt[1]"));
        Assert.Equal("Points left:0", Label("m_EMlevelUpUI/m_Remain"));
        Assert.Equal("Points left:0", Label(EM + "m_EMFreeUpValue"));
        // The point adds a level to the worn weapon (level 2, 1% a level, 2% more a tier).
        Run("click m_EMlevelUpUI/m_CloseBtn", "click m_EmListBtn", "wait 0.5", "click m_EmStateBtn");
        // The point takes the worn weapon to level 3: 3 × 1% raised by 2% gives 3.06%.
        Assert.Equal("Damage+3.06%", Label("m_EmStateUI/m_Damage"));
    }

    [Fact]
    public void PaidItemsStartTheirSkillsForGemsOrAVoucher()
    {
        NewPlayer();
        PXSave.earnCurrency(InGameCurrency.gem, 200);
        PXSave.earnCurrency(InGameCurrency.coin, 1000);
        // The voucher pays for the touch hold item, so it is the one use that costs no gems.
        Game.m_CashItem03 = 1;                              // a voucher, as a check-in box gives
        // Blade Rush cools down; the battle report takes the gems to the server meanwhile.
        Run("click levelx10Btn", "click m_HeroItem/m_BuyBtn", "click m_HeroSkillItem[0]/m_BuyBtn", "click m_HeroSkill[0]", "wait 31");
        Run("click m_OtUIMenuBut");
        Assert.Equal("x 1", Label("m_CashItem[2]/m_FreeValue/m_FreeCountTxt"));
        Assert.Equal("19", Label("m_CashItem[4]/m_GemValue/m_GemTxt"));
        // Coin shower: 5K coins rain down; a second use waits for the first.
        double coin = PXSave.instance.coin;
        // The second shower is clicked one second into the first and refused; after 10 s the first
        // has paid its 5000 coins in full.
        Run("click m_CashItem[0]/m_Btn", "wait 1", "click m_CashItem[0]/m_Btn");
        Assert.Equal("Already in effect", Label("TextEffect/m_Label"));
        Run("wait 9");
        Assert.Equal(coin + 5000, PXSave.instance.coin, 0);
        // Coin cannon: one and a half times the monster's HP.
        Run("click m_CashItem[1]/m_Btn", "wait 4");
        // The first monster fell to Blade Rush, so the cannon's kill makes the count 2.
        Assert.Equal("2 / 10", Label(Ctl + "m_LevelPointLabel"));
        // Touch hold by voucher, then the day-long ones and the cooldown reset for gems.
        Run("click m_CashItem[2]/m_Btn", "click m_CashItem[3]/m_Btn", "click m_CashItem[5]/m_Btn", "click m_CashItem[4]/m_Btn", "wait 0.5");
        System.DateTime now = ZallaDexLogin.GameServer.ServerTime;
        // Touch hold runs about two minutes and the pet protection a day; both are read against
        // server time.
        Assert.InRange((Game.m_CashSkillTouchOverTime - now).TotalSeconds, 110, 120);
        Assert.InRange((Game.m_CashSkillPetNotDeathOverTime - now).TotalHours, 23.9, 24);
        Assert.True(Shown("ObjectPool/TonTon"));
        Assert.Equal(1, HeroSkillForm.instance.GetSkillState(0));
        Assert.False(Shown("m_CashItem[2]/m_FreeValue/m_FreeCountTxt"));
        // 200 gems less the five gem-paid uses; the voucher use costs none.
        Assert.Equal(200 - 10 - 20 - 50 - 40 - 19, (int)PXSave.instance.gem);
        // The gem spending is reported to the server, whose player stats hold the same total.
        Assert.Equal(PXSave.instance.gem, ZallaDexLogin.GameServer.playerStats["gem"].AsDouble);
    }

    [Fact]
    public void TheMallRefusesAnUnpaidPurchaseAndCreditsAPaidOne()
    {
        NewPlayer();
        // No purchase has been completed, so the first buy fails and leaves no loading label
        // behind.
        Run("click mallBtn", "click m_BuyBtn[0]", "wait 0.5");
        Assert.Equal("Purchase failed", Label("TextEffect/m_Label"));
        Assert.False(Shown("Loading/m_Label"));
        Assert.Equal("0", Label("PXHUD/m_GemValue[0]"));
        // Marks the next purchase as completed, so the second buy credits 60 gems both on the HUD
        // and in the server's stats.
        ZalladexIAP.IapController.TestCompleteNextPurchase();
        Run("click m_BuyBtn[1]", "wait 0.5");
        Assert.Equal("Got 60 Gems", Label("TextEffect/m_Label"));
        Assert.Equal("60", Label("PXHUD/m_GemValue[0]"));
        Assert.Equal(60, ZallaDexLogin.GameServer.playerStats["gem"].AsDouble);
    }
}
