// What the scene file says that the scripts' types cannot: array sizes the code indexes, names
// the code compares, inspector numbers, objects that start inactive, components an object needs
// beside the one its field asks for, where the components no field holds sit, and the buttons
// the Inspector joins to public handlers. Keys are "Type.field" as declared in the scripts.
using UnityEngine;

namespace Play
{
    public static partial class Scene
    {
        /// <summary>Scene singletons woken last, in this order (PxTapGameControl's Awake uses the
        /// pool and the forms; PXInit's Start uses PxTapGameControl and HeroForm).</summary>
        static readonly string[] Late = { "PxTapGameControl", "PXInit", "PXHUD" };

        /// <summary>
        /// Paths are slash-separated names from the scene root, built by joining these prefixes.
        /// Every Ctl- or Fp-based path below changes if m_Clontrol or m_FeaturesPanelUI is renamed
        /// or moved, so these strings must match the scene names exactly.
        /// </summary>
        const string Ctl = "PxTapGameControl/m_Clontrol/";
        const string Fp = Ctl + "m_FeaturesPanelUI/";             // the menu's panel holds its five fields
        /// <summary>
        /// Menu buttons join their names to this prefix. The Put entries for the same object spell
        /// it PXHUD/menu, without the trailing slash, and both forms must name one object.
        /// </summary>
        const string Menu = "PXHUD/menu/";

        /// <summary>
        /// Describes the scene as a flat run of Put, Field, Button, Collider and Part calls. at and
        /// under place a component by its own path or by its parent, link points a field at an
        /// object another entry names, and Button joins an object path to a Type.method handler or
        /// to close. The strings depend on one another, so a rename must reach every string that
        /// mentions the object.
        /// </summary>
        static void SceneTable()
        {
            // ---- boot screen (PXInit) ----
            Put("PXInit", set: "ver=6");                           // the build's version, as PXInit.versionCode
            // One entry per language. MjGameControl.UIAtlases and MJAtlases list the same three
            // languages in the same order, so adding a language changes all three sizes together.
            Field("PXInit.logoMats", size: 3);                      // zh-tw, en, jp
            // Both login panels get the parent Login. MjLogin is put under that object and the two
            // login buttons' paths run through it, so renaming Login breaks those entries as well.
            Field("PXInit.normalLogin", under: "Login", off: true); // both panels under one parent, hidden by a forced update
            Field("PXInit.newAccount", under: "Login", off: true);
            Field("PXInit.offlineAlert", off: true);
            Field("PXInit.oldVerAlert", off: true);
            Field("PXInit.passPanel", off: true);
            Field("PXInit.checkPanel", off: true);
            // PassPanel goes on the very object that PXInit.passPanel names. The save and close
            // buttons that follow therefore sit on a panel that starts inactive.
            Put("PassPanel", at: "PXInit/passPanel");
            Put("LocalizedSpriteRender", under: "PXInit", add: "SpriteRenderer");
            Field("LocalizedSpriteRender.sprites", size: 2);        // [0] zh-tw/jp, [1] en
            Button("PXInit/passPanel/saveBtn", "PassPanel.SaveToGallery");
            // close is the only handler named without a type, and every close button in the table
            // uses it.
            Button("PXInit/passPanel/closeBtn", "close");
            Button("PXInit/offlineAlert/restartBtn", "PXInit.Restart");
            Button("PXInit/checkPanel/yesBtn", "PXInit.checkYes");
            Put("MjLogin", under: "PXInit/Login");
            Button("PXInit/Login/newAccount/newAccountBtn", "MjLogin.NewAccountLogin");
            Button("PXInit/Login/normalLogin/loginBtn", "MjLogin.NormalLogin");

            // ---- battle (PxTapGameControl, UI_Control, LevelSceneBG) ----
            Field("PxTapGameControl.m_AllCharacter", size: 5);
            // 33 pets, matched by the 33 rows of SummonPetField.m_Item.
            Field("PxTapGameControl.m_Pet", size: 33);
            Field("PxTapGameControl.m_FlyReward", size: 2, off: true);
            // Monsters are named by their text keys (the name label shows the text of the name).
            Field("PxTapGameControl.m_DailyBoss", size: 3, name: "DailyBoss0,DailyBoss1,DailyBoss2", off: true, set: "m_isBoss=true");
            // A single object, so no size is given. Its flag m_isMoneybakemono sets it apart from
            // the daily bosses, which get m_isBoss.
            Field("PxTapGameControl.m_MoneyBoss", name: "MoneyBakemono", off: true, set: "m_isMoneybakemono=true");
            Field("LevelBakemono.m_Bakemono", size: 6, off: true, name: "Bakemono0,Bakemono1,Bakemono2,Bakemono3,Bakemono4,Bakemono5");
            Field("HeroChange.m_HeroBtn", size: 5);
            Field("HeroChange.m_Lock", size: 5);
            Button(Fp + "m_CharacterSkillField/heroListBtn", "PxTapGameControl.GetHero");
            // Arrays of one element still need size: 1. The six PXHUD value labels are declared
            // the same way.
            Field("PxTapGameControl.m_WobblePanel", size: 1);
            Field("PxTapGameControl.m_VipIcon", size: 1);
            // Touch_Panel is the name that the screen-sized Collider entry further down refers to.
            Field("PxTapGameControl.m_TouchPanel", name: "Touch_Panel");
            // link gives the field an object that already exists elsewhere in the table, here the
            // boot screen root, rather than a new child.
            Field("PxTapGameControl.m_LoginPanel", link: "PXInit");
            Field("PxTapGameControl.m_Mail", link: "PXHUD/mailPanel");
            // none leaves the field empty in the scene. m_NotKillBoss and m_NowCharacter are
            // declared the same way.
            Field("PxTapGameControl.m_NowBakemono", none: true);    // set when a monster comes
            Field("PxTapGameControl.m_NotKillBoss", none: true);
            Field("PxTapGameControl.m_NowCharacter", none: true);
            Field("PxTapGameControl.m_DailyBossUI", off: true);
            Field("PxTapGameControl.m_RewardPanelUI", off: true);
            Field("PxTapGameControl.m_Tanjian", set: "m_ShowQuantity=10");
            // All six UI_Control fields share the parent m_FeaturesPanelUI, the object that the Fp
            // prefix reaches, so Fp-based buttons land inside these fields.
            foreach (string f in new[] { "m_CharacterSkillField", "m_SummonPetField", "m_ArtifactField", "m_OtherItemField", "m_EquipmentField", "m_CloseFeaturesBtn" })
                Field("UI_Control." + f, under: "m_FeaturesPanelUI");
            Field("UI_Control.m_PetDeathPanel", off: true, set: "m_rowHeight=100");
            // Six hero skills, matching the six rows of CharacterSkillField.m_HeroSkillItem.
            Field("UI_Control.m_HeroSkill", size: 6);
            Field("UI_Control.m_OfflineCoinBtn", off: true);
            Field("UI_Control.m_PetWeaponBtn", off: true);
            Field("UI_Control.m_DailyBossBtn", off: true, add: "UISprite");
            Field("UI_Control.m_RankBtn", off: true, add: "UISprite");
            // set takes space-separated name=value pairs. Both currency labels get a UIMove with
            // the same two speeds.
            Field("UI_Control.m_GemLabel", add: "UIMove", set: "fadeInSpeed=2 flyInSpeed=2");
            Field("UI_Control.m_AFLabel", add: "UIMove", set: "fadeInSpeed=2 flyInSpeed=2");
            Field("CharacterSkillField.m_HeroSkillItem", size: 6);
            Field("SummonPetField.m_Item", size: 33);
            // 30 artifact rows, the same count as EquipmentLevelUP.m_Btn and m_Txt, so the three
            // sizes change together.
            Field("ArtifactField.m_AFItem", size: 30, off: true);   // a row shows once its artifact is owned (SetInfor)
            Field("ArtifactField.m_AFBuyItem", add: "BoxCollider");
            Field("AFBuyItem.m_AFShow", off: true);
            // The show's button is the buy item itself, the object given a BoxCollider just above.
            Field("ArtifactShow.m_Btn", link: Fp + "m_ArtifactField/m_AFBuyItem");
            // One AFInfo panel is made, hidden, inside the artifact field. Every AFItem's m_AFInfo
            // links to that one path, so all rows share the panel.
            Put("AFInfo", under: Fp + "m_ArtifactField", off: true);
            Field("AFItem.m_AFInfo", link: Fp + "m_ArtifactField/AFInfo");
            Button(Fp + "m_ArtifactField/AFInfo/closeBtn", "close");
            // # stands for each element's index, as the m_Btn[#] parent path for the equipment
            // rows shows. The six cash items get m_CashNumber 0 through 5.
            Field("OtherItemField.m_CashItem", size: 6, set: "m_CashNumber=#");
            Field("CashItem.m_Btn", add: "BoxCollider");
            Field("CashItem.m_GemTxt", under: "m_GemValue");        // each price shows with its own face
            Field("CashItem.m_FreeCountTxt", under: "m_FreeValue");
            // Two BuyLevelxN components, one per field, told apart only by m_Page: 0 for the
            // character skill field and 1 for the pet field. The m_Btn entry that follows is keyed
            // by type, not by object.
            Put("BuyLevelxN", under: Fp + "m_CharacterSkillField", set: "m_Page=0");
            Put("BuyLevelxN", under: Fp + "m_SummonPetField", set: "m_Page=1");
            // Element 3 is levelxMaxBtn, after the x1, x10 and x100 buttons.
            Field("BuyLevelxN.m_Btn", size: 4, name: "levelx1Btn,levelx10Btn,levelx100Btn,levelxMaxBtn");
            // OfflineCoin and RankState sit on the objects of UI_Control's own button fields.
            // Reaching them through Ctl shows that UI_Control's fields live under
            // PxTapGameControl/m_Clontrol.
            Put("OfflineCoin", at: Ctl + "m_OfflineCoinBtn");
            Put("RankState", at: Ctl + "m_RankBtn");
            Field("RankState.m_RankPanel", off: true);
            Field("RankState.m_IsGotoRankPanel", off: true);
            Button(Ctl + "m_RankBtn/m_RankPanel/closeBtn", "close");
            Button(Ctl + "m_RankBtn/m_IsGotoRankPanel/closeBtn", "close");
            // Two RankButtons on one panel, told apart by name and isType. Both link to the single
            // label made next.
            Put("RankButton", under: Ctl + "m_RankBtn/m_RankPanel", name: "generalTab", set: "isType=General");
            Put("RankButton", under: Ctl + "m_RankBtn/m_RankPanel", name: "rankTab", set: "isType=Rank");
            Put("UILabel", under: Ctl + "m_RankBtn/m_RankPanel", name: "m_RankInfo");   // one rank info, shared by the tabs
            Field("RankButton.m_RankInfo", link: Ctl + "m_RankBtn/m_RankPanel/m_RankInfo");
            Field("UI_Control.m_EnterDailyBut", under: "m_DailyBossBtn");  // entering hides the enter button's parent
            // Open takes the panel's path in parentheses. Every panel opened this way, here and in
            // the HUD, is one that this table marks off.
            Button(Menu + "dailyBossBtn", "OpenPanelButton.Open(PxTapGameControl/m_DailyBossUI)");
            Button("PxTapGameControl/m_DailyBossUI/closeBtn", "close");
            Field("DailyBossTask.buttons", size: 5);                // the daily boss trophies, one a kill
            Button("PxTapGameControl/m_RewardPanelUI/m_CloseBtn", "close");
            // Unlike the other Button entries, the source here is a Type.field rather than an
            // object path, so Collect is joined to that field rather than to a tapped object.
            Button("AdsController.onVideoFinished", "RewardPanel.Collect");
            Button(Ctl + "m_PetDeathPanel/closeBtn", "close");

            // Three pools of the same SprayCGValue type, told apart by m_Category 0, 1 and 2, with
            // 15, 10 and 5 elements, all hidden at start.
            Field("SprayCGValue.m_CoinObjCount", size: 15, off: true, set: "m_Category=0");
            Field("SprayCGValue.m_GemObjCount", size: 10, off: true, set: "m_Category=1");
            Field("SprayCGValue.m_AFObjCount", size: 5, off: true, set: "m_Category=2");

            // With size 10 and #, element 4 gets m_MapNumber 4.
            Field("LevelSceneBG.m_BGList", size: 10, prefab: true, set: "m_MapNumber=#");   // Map0 ... Map9
            Field("LevelSceneBG.m_BossBG", size: 3, prefab: true);
            Field("LevelSceneBG.m_NowBGT", none: true);
            Field("LevelSceneBG.m_LevelMassageFrom", set: "alpha=0");   // clear until a message fades it in
            Field("LevelSceneBG.m_Effect", off: true);
            Field("LevelSceneBG.m_Dust", off: true);
            Field("LevelSceneBG.m_Warning", off: true, add: "UISprite");
            Field("LevelSceneBG.m_BossShow", off: true);
            Put("MagicIce", under: "LevelSceneBG", set: "m_growupTime=3 m_fadeTime=1 m_hideTime=2");
            Put("UIScel", under: "LevelSceneBG");
            Put("Skill14", under: "LevelSceneBG", off: true);

            // Screen.width and Screen.height are read once, when this table runs. A z of 1 against
            // TonTon's 2 gives the ordering the TonTon note describes.
            Collider("Touch_Panel", new Vector3(Screen.width, Screen.height, 1));
            Collider("TonTon", new Vector3(200, 200, 2));          // the weak spot, in front of the panel
            foreach (string hit in new[] { "Latkmahon", "Ratkmahon", "GKLatkmahon", "GKRatkmahon" })
                Part(hit, "hit");                                   // where the slot-4 effect is put beside the hero

            // ---- equipment ----
            Field("EquipmentField.m_EmListUI", off: true);
            // The shop panel carries an EquipmentShop, whose m_EarnEM is listed below.
            // HeroEquipmentStock.m_ShopUI links back to this same object by path.
            Field("EquipmentField.m_EmShopUI", off: true, add: "EquipmentShop");
            Field("EquipmentField.m_EmStockUI", off: true);
            Field("EquipmentField.m_EmStateUI", off: true);
            Field("EquipmentField.m_EMlevelUpUI", off: true);
            Field("EquipmentLevelUP.m_Btn", size: 30);              // one row an owned artifact at most
            Field("EquipmentLevelUP.m_Txt", size: 30, under: "m_Btn[#]");   // each row's text on its button
            Field("EquipmentShop.m_EarnEM", off: true);
            Field("EarnEquipment.m_Item", size: 12);                // the 3 x 4 reveal grid
            Field("EarnEquipment.m_EmInfo", off: true);
            Field("HeroEquipmentStock.m_EqBtn", size: 6);           // slots 1xx ... 6xx
            Field("HeroEquipmentStock.m_EqForm", size: 6);
            Field("HeroEquipmentStock.m_EqBtnIcon", size: 6);
            Field("HeroEquipmentStock.m_EqItem", size: 31);         // rows of one slot's list (100 ... 130)
            Field("HeroEquipmentStock.m_AllHeros", size: 5);
            Field("HeroEquipmentStock.m_EffectHero", none: true);
            Field("HeroEquipmentStock.m_ShopUI", link: Fp + "m_EquipmentField/m_EmShopUI");

            // ---- HUD ----
            Put("PXHUD", off: true);                                // PXInit.LoadLevel shows it
            Field("PXHUD.m_PlayerName", size: 1);
            Field("PXHUD.m_CoinValue", size: 1);
            Field("PXHUD.m_GemValue", size: 1);
            Field("PXHUD.m_AFValue", size: 1);
            Field("PXHUD.m_CharacterDMG", size: 1);
            Field("PXHUD.m_PetAllDps", size: 1);
            // Both HUD panels start hidden, and their menu buttons open them through
            // OpenPanelButton.
            Field("PXHUD.mailPanel", off: true);
            Field("PXHUD.checkinPanel", off: true);
            // The mail panel is reached from four entries, PxTapGameControl.m_Mail,
            // MailButton.mailPanel, NewMail.m_MailPanel and the NewMail opener, all through the
            // path PXHUD/mailPanel.
            Put("MailPanel", at: "PXHUD/mailPanel");
            Field("MailPanel.collectButton", add: "BoxCollider", under: "attachment");   // shown with the open mail's attachment
            Field("MailPanel.collectLabel", under: "attachment");
            Field("MailPanel.attachmentLabel", under: "attachment");
            // add lists several components separated by spaces. The mail button template gets both
            // a MailButton and a UISprite.
            Field("MailController.buttonTemplate", add: "MailButton UISprite");
            Field("MailButton.mailPanel", link: "PXHUD/mailPanel");
            Button("PXHUD/mailPanel/delButton", "MailPanel.deleteMail");
            Button("PXHUD/mailPanel/attachment/collectButton", "MailPanel.collectReward");
            Button("PXHUD/mailPanel/closeBtn", "close");
            Put("CheckinTab", at: "PXHUD/checkinPanel");
            Field("CheckinButt.tick", set: "enabled=false");           // days not yet claimed show no tick
            Button("PXHUD/checkinPanel/closeBtn", "close");
            Put("NewMail", under: "PXHUD/menu");
            Field("NewMail.m_NewMailMask", off: true);
            Field("NewMail.m_MailPanel", link: "PXHUD/mailPanel");
            Button(Menu + "NewMail", "OpenPanelButton.Open(PXHUD/mailPanel)");
            Button(Menu + "checkinBtn", "OpenPanelButton.Open(PXHUD/checkinPanel)");
            Put("NewAtvice", under: "PXHUD/menu");
            Field("NewAtvice.m_TrophyPanel", off: true);
            Field("NewAtvice.m_DailyPanel", off: true);
            Field("NewAtvice.m_NewTrophyMask", off: true);
            Field("NewAtvice.m_NewDailyMask", off: true);
            Button(Menu + "NewAtvice/m_TrophyPanel/closeBtn", "close");
            Button(Menu + "NewAtvice/m_DailyPanel/closeBtn", "close");
            Put("AchieveLabel", under: Menu + "NewAtvice/m_TrophyPanel", add: "UILabel", set: "achieve=KillDayBoss");
            Put("VIPButt", under: Menu + "NewAtvice/m_DailyPanel");
            Field("VIPButt.Btn", add: "UISprite BoxCollider");
            Button(Menu + "NewAtvice/m_DailyPanel/VIPButt/Btn", "VIPButt.Collect");
            Put("AllStatistics", under: "PXHUD", off: true);
            Button(Menu + "statisticsBtn", "OpenPanelButton.Open(PXHUD/AllStatistics)");
            Button("PXHUD/AllStatistics/shareBtn", "AllStatistics.OnShareClick");
            Button("PXHUD/AllStatistics/closeBtn", "close");
            Put("P5UI_210_Mall", under: "PXHUD", off: true);
            Field("P5UI_210_Mall.m_BuyBtn", size: 6);               // tcoh.gem.10 ... tcoh.gem.850
            Button(Menu + "mallBtn", "OpenPanelButton.Open(PXHUD/P5UI_210_Mall)");
            Button("PXHUD/P5UI_210_Mall/closeBtn", "close");
            Put("SysSettingBar", under: "PXHUD/menu");
            Field("SysSettingBar.m_SystemSettingPanel", off: true);
            Put("ButtonSave", under: "PXHUD/menu");
            Put("URLOpenButton", under: "PXHUD/menu", add: "UISprite", set: "AndroidURL=http://www.gamestudio.example/Qrcode/p3biTap.php IosURL=http://www.gamestudio.example/Qrcode/p3biTapIos.php");
            Put("ButtonSW", under: "PXHUD/menu", set: "OnPix=200,90 OffPix=180,80");
            Put("SpriteNumber", under: "PXHUD");
            Field("SpriteNumber.m_Number", size: 8);
            Field("SpriteNumber.m_Dot", size: 2);
            Put("LocalizedSprite", under: "PXHUD", add: "UISprite");
            Button(Menu + "logoutBtn", "PXHUD.Logout");
            Put("MjProfile", under: "PXHUD", off: true);
            Put("MjFriend", under: "PXHUD/MjProfile");
            Button(Menu + "profileBtn", "OpenPanelButton.Open(PXHUD/MjProfile)");
            Button("PXHUD/MjProfile/fbBindButton", "MjProfile.bindFB");
            Button("PXHUD/MjProfile/gBindButton", "MjProfile.bindG");
            Button("PXHUD/MjProfile/closeBtn", "close");
            Put("MjRoomList", under: "PXHUD", off: true);
            // The room template starts hidden with a sprite and a collider. The players button's
            // path runs through the template and is joined to MjRoomItem.ShowPlayers.
            Field("MjRoomList.template", off: true, add: "UISprite BoxCollider");
            Field("MjRoomList.showPlayer", off: true);
            Button(Menu + "roomsBtn", "OpenPanelButton.Open(PXHUD/MjRoomList)");
            Button("PXHUD/MjRoomList/template/playersBtn", "MjRoomItem.ShowPlayers");
            Button("PXHUD/MjRoomList/closeBtn", "close");
            Field("MjGameControl.UIAtlases", size: 3);              // zh-tw, en, jp
            Field("MjGameControl.MJAtlases", size: 3);
        }
    }
}
