/*
 * Runs the main battle loop of a tap game: it wires the menu buttons, pools the effects, brings in
 * the chosen hero and pets, spawns monsters one after another, turns taps into damage and decides
 * what happens when a monster dies or a boss timer runs out. Control starts when StartGame runs
 * LoginGame. From there NextBakemono places a monster, Update calls MobileInput each frame to read
 * taps, and BakemonoisDeath routes each kill into OnNextLevel, OverBoss or the daily-boss exit,
 * each of which ends by starting NextBakemono again. Boss fights add BossTime, a 0.1 s countdown
 * that can kill pets through KillPet, with RebornPet bringing them back later. The methods share
 * state through fields such as m_isType (0 normal, 1 when m_MoneyBoss is picked, 2 level boss, 3
 * daily boss), m_LevelPoint, m_KillBoss and m_DailyBossScene, so the order in which coroutines set
 * them matters. Progress is kept in PXSave and sent to the game server by BeforeReportBattle,
 * which the periodic ServerSave loop calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;
using DarkTonic.MasterAudio;
using ZallaDexAds;
using SA.Android.Notifications;
using GameSecurity;

/// <summary>
/// One MonoBehaviour per scene that holds nearly all battle state in fields. Awake stores the
/// object in the static instance field. Almost every method below reads or writes these shared
/// fields, often from coroutines that run at the same time, so a change to one flag can change
/// several flows.
/// </summary>
public class PxTapGameControl : MonoBehaviour
{

    #region //---Var
    /// <summary>
    /// 場景
    /// </summary>
    public static PxTapGameControl instance;
    /// <summary>
    /// 關卡控制項
    /// </summary>
    public LevelBakemono m_LevelBakemono;
    /// <summary>
    /// 日常BOSS
    /// </summary>
    public Bakemono[] m_DailyBoss;
    /// <summary>
    /// 財寶怪怪
    /// </summary>
    public Bakemono m_MoneyBoss;
    /// <summary>
    /// Coin獎勵彈跳U
    /// </summary>
    public FlyReward[] m_FlyReward;
    /// <summary>
    /// 當前怪怪
    /// </summary>
    public Bakemono m_NowBakemono;
    /// <summary>
    /// 未擊殺的怪怪
    /// </summary>
    public Bakemono m_NotKillBoss;
    /// <summary>
    /// BOSS Coin
    /// </summary>
    public double m_BossMoney;
    /// <summary>
    /// BOSS HP
    /// </summary>
    public double m_BossHP;
    /// <summary>
    /// 當代角色
    /// </summary>
    public Character[] m_AllCharacter;
    /// <summary>
    /// 當前角色
    /// </summary>
    public Character m_NowCharacter;
    /// <summary>
    /// 角色等級
    /// </summary>
    public safeInt m_CharacterLV;
    /// <summary>
    /// BOSS時間
    /// </summary>
    public float m_BossTim = 30f;
    /// <summary>
    /// 財寶怪機率
    /// </summary>
    public float m_MoneyBossShow = 2;
    /// <summary>
    /// 現在選擇角色
    /// </summary>
    public int m_Character = -1;
    /// <summary>
    /// 暴擊率
    /// </summary>
    public float m_Crit = 0.02f;
    /// <summary>
    /// 暴擊傷害
    /// </summary>
    public float m_CritDamage = 10;
    /// <summary>
    /// 傳送狀態
    /// </summary>
    public bool m_TouchCoinSkill;
    /// <summary>
    /// 傳送Coin
    /// </summary>
    public float m_TouchCoin;
    /// <summary>
    /// 增加小天使
    /// </summary>
    public bool m_PetASaddSkill;
    /// <summary>
    /// Coin雙倍狀態
    /// </summary>
    public bool m_DoubleRewards;
    /// <summary>
    /// Coin雙倍結束時間
    /// </summary>
    public DateTime m_DoubleRewardsOverTime;
    /// <summary>
    /// 課金技能傳送結束時間
    /// </summary>
    public DateTime m_CashSkillTouchOverTime;
    /// <summary>
    /// 課金技能小天使不消滅結束時間
    /// </summary>
    public DateTime m_CashSkillPetNotDeathOverTime;
    /// <summary>
    /// 課金技能子彈結束時間
    /// </summary>
    public DateTime m_CashSkillBakemonoTonTonOverTime;
    /// <summary>
    /// 玄奘情形
    /// </summary>
    public CashSkill1Move m_Tanjian;
    /// <summary>
    /// StartSkill case 0 sets this to true, and CashSkill1 sets it back to false nine seconds
    /// later. m_isCashSkill2 follows the same pattern with CashSkill2.
    /// </summary>
    public bool m_isCashSkill1;
    /// <summary>
    /// Coin浮游砲情形
    /// </summary>
    public bool m_isCashSkill2;
    /// <summary>
    /// 寵物武器金幣數
    /// </summary>
    public safeInt m_PetUPWeapon;
    /// <summary>
    /// 道具數量
    /// </summary>
    public safeInt m_CashItem01, m_CashItem02, m_CashItem03, m_CashItem04, m_CashItem05, m_CashItem06;
    /// <summary>
    /// 道具數量(儲存用)
    /// </summary>
    public safeInt m_ItemPetUPWeapon, m_ItemCashItem01, m_ItemCashItem02, m_ItemCashItem03, m_ItemCashItem04, m_ItemCashItem05, m_ItemCashItem06;
    /// <summary>
    /// 寵物
    /// </summary>
    public PetAbility[] m_Pet;
    /// <summary>
    /// 寵物個數
    /// </summary>
    public int m_PetCount;
    /// <summary>
    /// 角色Manager
    /// </summary>
    public HeroChange m_HeroChange;
    /// <summary>
    /// Its active state acts as the "battle ready" switch. NextBakemono and EnterDailyBoss turn it
    /// on only once a monster is in place, every transition turns it off, MouseInput reads it
    /// before taking a click, and CashSkill2 stops its volley when it goes inactive. Update only
    /// tests that the object exists, not that it is active.
    /// </summary>
    public GameObject m_TouchPanel;
    /// <summary>
    /// Scene background controller. Its m_Reflective sprite alpha is the full-screen fade used by
    /// LoginGame, the daily-boss enter and exit coroutines and ReincarnAnimation, and its
    /// m_LevelMassageFrom alpha fades the centre message.
    /// </summary>
    public LevelSceneBG m_LevelSceneBG;
    /// <summary>
    /// Holds every UI reference the methods below switch on and off: menu fields, buttons, labels,
    /// HP and boss-time bars, and the top and bottom UI bars.
    /// </summary>
    public UI_Control m_Clontrol;
    /// <summary>
    /// BOSS出生點
    /// </summary>
    public GameObject m_BossBirthPos;
    /// <summary>
    /// BOSS離開戰場座標
    /// </summary>
    public GameObject m_BossExitPos;
    /// <summary>
    /// 震動控制
    /// </summary>
    public GameObject[] m_WobblePanel;
    /// <summary>
    /// 開啟遊戲視窗
    /// </summary>
    public GameObject m_LoginPanel;
    /// <summary>
    /// 信件模組
    /// </summary>
    public GameObject m_Mail;
    /// <summary>
    /// Daily-boss task panel. StartGame initialises it, and ExitDailyBoss calls Collect on it when
    /// a daily trophy is ready.
    /// </summary>
    public DailyBossTask m_DailyBossUI;
    public RewardPanel m_RewardPanelUI;
    /// <summary>
    /// OnBattleReport shows or hides every icon in this array together, depending on the VIP trophy
    /// state.
    /// </summary>
    public UISprite[] m_VipIcon;
    /// <summary>
    /// Rewritten every frame by Update with the pets' total DPS plus m_Dps, the tap damage dealt
    /// since DpsUpdate last cleared it.
    /// </summary>
    public UILabel m_DPSTxt;
    /// <summary>
    /// Index of the pet that KillPet is currently targeting. It stays the same across the frames of
    /// that coroutine so the warning, the falling effect and the death all hit the same pet.
    /// </summary>
    private int m_petnumber;
    /// <summary>
    /// 寵物是否死亡
    /// </summary>
    private bool m_isKillPet, m_isDeathPet;
    //存死亡寵物
    private System.Collections.ArrayList m_PetDeathList;
    /// <summary>
    /// Set by BossTime from the last digit of the level. Only when it is true does the countdown
    /// schedule boss attacks on pets; daily bosses always set it to false.
    /// </summary>
    private bool m_isBossAttac;
    /// <summary>
    /// Full HP of the current monster as it spawned. It is the denominator of the HP bar in
    /// BakemonoisDeath and the base of the money formulas in NextBakemono.
    /// </summary>
    private double m_AllBossHP;
    /// <summary>
    /// Seconds left on the boss timer. NextBakemono or EnterDailyBoss sets it, and BossTime
    /// subtracts 0.1 from it per tick and ends the fight at zero or below.
    /// </summary>
    private float m_BossTimeCount;
    //BOSS怪出現
    private bool m_isPlayBoss;
    /// <summary>
    /// Gate for the server upload in BeforeReportBattle: Off makes that method return right after
    /// it refreshes the offline timestamp and m_isRank. Opening the shop menu (OnOtMenuButClick)
    /// sets Off; every other menu, OffUI and the end of LoginGame set On.
    /// </summary>
    public enum BattleReport
    {
        On = 0,
        Off = 1,
    }
    //等級內進度
    public int m_LevelPoint;
    //等級內進度類型
    public int m_isType;
    /// <summary>
    /// True after a level boss was left unbeaten, whether by timeout or by the Exit button. While
    /// it is set, every normal kill goes to OverBoss instead of OnNextLevel, so the level point
    /// stays one below the boss, and the Boss button offers a retry.
    /// </summary>
    private bool m_KillBoss;
    //日常BOSS開啟
    private bool m_DailyBossScene;
    /// <summary>
    /// Marks "a kill happened while the next monster was arriving". BakemonoisDeath sets it to
    /// true, NextBakemono clears it once the new monster is placed, and if it is still false 0.2 s
    /// later NextBakemono stops the background scroll and closes the hero effects. A fast follow-up
    /// kill therefore keeps the scroll running.
    /// </summary>
    private bool m_FastLevel;
    /// <summary>
    /// Elapsed-second marks at which the boss may attack, filled per level by BossTime. The last
    /// entry, 99, lies past any normal time limit and stops m_BossAttackCount from running off the
    /// end.
    /// </summary>
    private float[] m_BossDelay;
    /// <summary>
    /// Index of the next entry of m_BossDelay to wait for. It is reset to 0 before each BossTime
    /// starts.
    /// </summary>
    private int m_BossAttackCount;
    /// <summary>
    /// Which bottom menu is selected: 0 character, 1 pets, 2 artifacts, 3 shop items, 4 equipment.
    /// Pressing the button of the selected menu toggles the panel instead of switching.
    /// </summary>
    public int m_NowMenu;
    /// <summary>
    /// Time accumulated toward the next automatic hit while a finger or mouse button is held with
    /// the touch purchase active; a hit fires once it reaches 0.03 s.
    /// </summary>
    private float m_TouchTime;
    /// <summary>
    /// Re-entry guard for BakemonoisDeath, which can be reached from input handling and from the
    /// CashSkill2 coroutine.
    /// </summary>
    private bool BakemonoisDeathRepeat;
    /// <summary>
    /// When true, NextBakemono reuses m_NotKillBoss instead of picking a new monster, so a retried
    /// boss comes back as the same one.
    /// </summary>
    private bool m_isReturnBoss;
    /// <summary>
    /// True while a delayed UIUpdate is waiting, so UpdateUI calls in that window are dropped and
    /// several requests become one refresh.
    /// </summary>
    private bool m_isReturn;
    /// <summary>
    /// Daily-done value of the daily-boss task as read from the server by OnDailyUpdated, and
    /// raised locally after a daily kill. A value of 1 hides the daily-boss button.
    /// </summary>
    public int m_Daily;
    /// <summary>
    /// When 1, BeforeReportBattle adds a KillDayBoss block with the increment flag. It is set after
    /// a daily kill and cleared when the server reports the daily task done.
    /// </summary>
    public int m_DailyBossUpdate;
    public int m_isRank;
    /// <summary>
    /// True for m_saveWaitTime seconds after savePxDataWait writes local data. Non-forced
    /// savePxData calls in that window are skipped.
    /// </summary>
    private bool m_saveReturn;
    /// <summary>
    /// Random monster-set index 0..5 (Random.Range with int bounds excludes the upper bound) passed
    /// to m_LevelBakemono.BakamonoInit whenever a scene is loaded.
    /// </summary>
    private int m_BakemonoType;
    public bool m_VIPvodeo;
    /// <summary>
    /// Tap damage added by the input handlers since the last DpsUpdate tick. It is added to the pet
    /// DPS for the on-screen label.
    /// </summary>
    private double m_Dps;
    /// <summary>
    /// Hour offset read from the localization key "DSTime" and added to 14 to get the hour of the
    /// daily reset in OnBattleReport.
    /// </summary>
    private int m_DSTime;
    /// <summary>
    /// Delay before a queued UIUpdate runs; all UpdateUI requests made during it fold into that one
    /// refresh.
    /// </summary>
    private float m_WaitTime = 0.2f;
    public int m_RankisStart;
    /// <summary>
    /// Set by HeroReincarnGO from its argument. While true, BeforeReportBattle sends m_isRank as
    /// pstate instead of 0; ReincarnAnimation clears it once the UI bars have slid out.
    /// </summary>
    private bool m_ReturnRank;
    /// <summary>
    /// Server time from the last successful LoadServerTime. Together with m_GameDuration it gives
    /// the server time expected now, which NewServerTime checks against a fresh reading.
    /// </summary>
    private DateTime m_LoadServerTime;
    /// <summary>
    /// Local seconds played since m_LoadServerTime; Update adds to it only while m_isRunTime is
    /// true.
    /// </summary>
    private float m_GameDuration;
    private bool m_isRunTime;
    public BattleReport m_Battle;
    /// <summary>
    /// Monsters per level before the boss, recomputed as 10 minus m_Level_SD / 100 truncated:
    /// m_Level_SD 150 gives 10 - 1 = 9.
    /// </summary>
    public int m_LevelPointMax = 10;
    /// <summary>
    /// FlyRewardShow only waits and spawns the flying reward while this is true; reincarnation
    /// turns it off and back on.
    /// </summary>
    public bool m_isReward = true;
    private Coroutine m_FlyRewardRoutine;
    /// <summary>
    /// Feature flags read from the localization keys CFire, CLight, CWind and CIce in StartGame.
    /// Flag 2 gates the crystal-based hero unlock in UIUpdateNOW and UIUpdate, and flag 4 gates the
    /// reincarnation-count unlock in ReincarnAnimation.
    /// </summary>
    public bool m_ChangeCharacter1, m_ChangeCharacter2, m_ChangeCharacter3, m_ChangeCharacter4;
    /// <summary>
    /// Thirty seconds serves two uses: the period of the ServerSave loop and the length of the
    /// local-save hold in savePxDataWait.
    /// </summary>
    private float m_saveWaitTime = 30f;
    /// <summary>
    /// Ads on menu switches need a level above this value; StartGame can overwrite it from the key
    /// "notAdLevel".
    /// </summary>
    private int m_NotAdLevel = 10;
    /// <summary>
    /// Percent chance of an ad when switching menus. At the default -1, Random.Range(0, 100) &lt;
    /// -1 is never true, so no ad shows until StartGame reads "notAdProbability".
    /// </summary>
    private int m_NotAdProbability = -1;
    #endregion

    /// <summary>
    /// Sets the singleton, wires the buttons and shows the login panel, prepares the scene
    /// background, hides every character and pet, and registers the pooled effects. No battle
    /// starts here; StartGame begins play.
    /// </summary>
    private void Awake()
    {
        instance = this;
        UIInit();
        GameSettingInit();
        CharacterAndPetInit();
        EffectSetting();
    }

    /// <summary>
    /// JSON payload rebuilt from scratch by each BeforeReportBattle before it is sent.
    /// </summary>
    private JSONClass result;

    /// <summary>
    /// Debounced local save: UIUpdateNOW sets this flag and a 0.2 s timer, and Update saves once
    /// the timer runs out. Calls at 0.0 s and 0.1 s reset the timer, so only one save happens, at
    /// about 0.3 s.
    /// </summary>
    private bool toSave;
    private float saveTimer;

    /// <summary>
    /// Runs every frame: the pending local save, tap input, the DPS label, keeping the hero's
    /// effect objects on the hero, and counting local play time for the server-time check.
    /// </summary>
    void Update()
    {
        if (toSave)
        {
            saveTimer -= Time.deltaTime;
            if (saveTimer <= 0)
            {
                toSave = false;
                // PXSave.save(false) is the same call UIUpdate uses for its ordinary save; forced
                // saves elsewhere pass true.
                PXSave.save(false);
            }
        }

        // Only MobileInput runs per frame; it reads the first touch's phase from Input.touches.
        MobileInput();

        if (m_TouchPanel)
        {
            // Shows pet DPS plus the tap damage gathered since DpsUpdate last zeroed m_Dps.
            m_DPSTxt.text = ACValue.instance.SetString(PetForm.instance.GetAllDPS() + m_Dps);
        }

        if (m_NowCharacter != null)
        {
            // Each of the hero effect objects that exists is moved onto the hero every frame, so
            // whatever position it was opened at, it follows the hero afterwards.
            if (HeroForm.m_1xx != null)
            {
                HeroForm.m_1xx.transform.position = m_NowCharacter.transform.position;
            }
            if (HeroForm.m_2xx != null)
            {
                HeroForm.m_2xx.transform.position = m_NowCharacter.transform.position;
            }
            if (HeroForm.m_3xx != null)
            {
                HeroForm.m_3xx.transform.position = m_NowCharacter.transform.position;
            }
            if (HeroForm.m_5xx != null)
            {
                HeroForm.m_5xx.transform.position = m_NowCharacter.transform.position;
            }
            if (HeroForm.m_6xx != null)
            {
                HeroForm.m_6xx.transform.position = m_NowCharacter.transform.position;
            }
        }

        if (m_isRunTime)
        {
            // Local time only grows while m_isRunTime is on. CheckServerTime turns it off before
            // asking the server, so the compared duration is frozen at request time.
            m_GameDuration += Time.deltaTime;
        }
    }

    /// <summary>
    /// 使用者介面初始化
    /// </summary>
    void UIInit()
    {
        // UIEventListener.Get(...).onClick is assigned with "=", so each button has exactly this
        // handler; calling UIInit again would replace rather than stack handlers.
        UIEventListener.Get(m_Clontrol.m_EnterDailyBut).onClick = OnEnterDailyClick;
        UIEventListener.Get(m_Clontrol.m_ExitDailyBut).onClick = OnExitDailyClick;
        UIEventListener.Get(m_Clontrol.m_BossBut).onClick = OnBossButClick;

        UIEventListener.Get(m_Clontrol.m_ChUIMenuBut).onClick = OnChMenuButClick;
        UIEventListener.Get(m_Clontrol.m_PetUIMenuBut).onClick = OnPetMenuButClick;
        UIEventListener.Get(m_Clontrol.m_AFUIMenuBut).onClick = OnAFMenuButClick;
        UIEventListener.Get(m_Clontrol.m_OtUIMenuBut).onClick = OnOtMenuButClick;
        UIEventListener.Get(m_Clontrol.m_EmUIMenuBut).onClick = OnEmMenuButClick;

        UIEventListener.Get(m_Clontrol.m_CloseFeaturesBtn).onClick = OffUI;

        // The game opens on the login panel with touch and the battle buttons hidden; LoginGame,
        // NextBakemono and the daily-boss coroutines show them again once a monster is on screen.
        m_LoginPanel.SetActive(true);

        m_TouchPanel.SetActive(false);
        m_Clontrol.m_EnterDailyBut.SetActive(false);
        m_Clontrol.m_ExitDailyBut.SetActive(false);
        m_Clontrol.m_BossBut.SetActive(false);
        m_Clontrol.m_BossTimeTxtObj.SetActive(false);

        m_Clontrol.m_FeaturesPanelUI.SetActive(true);

        // Starts on the character menu, matching m_NowMenu = 0 below.
        m_Clontrol.m_CharacterSkillField.OpenUI();
        m_Clontrol.m_SummonPetField.CloseUI();
        m_Clontrol.m_ArtifactField.CloseUI();
        m_Clontrol.m_OtherItemField.CloseUI();
        m_Clontrol.m_EquipmentField.CloseUI();
        m_NowMenu = 0;
        // With the features panel open, the info object is parked 5000 units to the right,
        // off-screen. Closing the panel (OffUI or pressing the same menu again) brings it back to
        // (0, -100).
        m_Clontrol.m_info.transform.localPosition = new Vector3(transform.localPosition.x + 5000, transform.localPosition.y, transform.localPosition.z);
    }

    /// <summary>
    /// 遊戲UI初始化
    /// </summary>
    void GameSettingInit()
    {
        // Prepares the background controller before CharacterAndPetInit and EffectSetting run in
        // Awake.
        m_LevelSceneBG.Init();
        AndroidQuitDialog.SetActive(true);
    }

    /// <summary>
    /// 怪物設定
    /// </summary>
    void BakemonoInit()
    {
        // Called once from LoginGame. It requires m_FlyReward to have at least two entries,
        // because indexes 0 and 1 are used here and in FlyRewardShow.
        m_Tanjian.Init();
        m_MoneyBoss.Init();
        for (int i = 0; i < m_DailyBoss.Length; i++)
        {
            m_DailyBoss[i].Init();
        }
        m_FlyReward[0].Init();
        m_FlyReward[1].Init();
    }

    /// <summary>
    /// 角色與寵物設定
    /// </summary>
    void CharacterAndPetInit()
    {
        // Every character and pet is initialised and then hidden. LoginGame and ReincarnAnimation
        // open only the character at m_Character, and LoginGame opens only the pets whose state is
        // 1 or 2.
        for (int i_character = 0; i_character < m_AllCharacter.Length; i_character++)
        {
            m_AllCharacter[i_character].Init();
            m_AllCharacter[i_character].CloseCharacter();
        }
        for (int i = 0; i < m_Pet.Length; i++)
        {
            m_Pet[i].Init();
            m_Pet[i].ClosePet();
        }
    }

    /// <summary>
    /// 特效設定
    /// </summary>
    void EffectSetting()
    {
        #region 預載怪物特效
        #region 普通怪特效
        // Each call registers a pooled object by name with its component type (GFX or GFXS) and a
        // count. The names must match the ones later fetched with GetObj, such as "BossSkill" and
        // "BossSkillHIT" in KillPet, "ReincarnEffect" in ReincarnAnimation and "CashSkill2" in
        // CashSkill2.
        ObjectPool.instance.RegisterObj<GFX>("BakemonoDeath", string.Empty, 2);
        #endregion
        #region 角色特效
        // Tap effects get larger counts (15 each) than most skill effects (1), since taps can come
        // every few frames.
        ObjectPool.instance.RegisterObj<GFX>("Touch_Tap", string.Empty, 15);
        ObjectPool.instance.RegisterObj<GFX>("Touch_Ton", string.Empty, 15);
        ObjectPool.instance.RegisterObj<GFX>("Buff0", string.Empty, 1);

        ObjectPool.instance.RegisterObj<GFXS>("Skill10_Cast", string.Empty, 5);//蓄力特效與技能特效效果不同容量不同
        ObjectPool.instance.RegisterObj<GFX>("Skill10", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("Skill20", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("Buff1", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("Buff1s", string.Empty, 1);

        ObjectPool.instance.RegisterObj<GFX>("Skill11_Cast", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFX>("Skill11", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("Skill21", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("Buff2", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("Buff2s", string.Empty, 1);

        ObjectPool.instance.RegisterObj<GFXS>("Skill12", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("Skill22", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("Buff3", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("Buff3s", string.Empty, 1);

        ObjectPool.instance.RegisterObj<GFXS>("Skill13_Cast", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("Skill13", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("Skill23", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("Buff4", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("Buff4s", string.Empty, 1);

        ObjectPool.instance.RegisterObj<GFX>("Skill14_Cast", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFX>("Skill14", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("Skill24", string.Empty, 1);

        ObjectPool.instance.RegisterObj<GFXS>("Skill3", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("Skill4", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("Skill5", string.Empty, 1);

        ObjectPool.instance.RegisterObj<GFXS>("SkillF", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("SkillG", string.Empty, 1);

        ObjectPool.instance.RegisterObj<GFX>("LevelUP", string.Empty, 10);
        ObjectPool.instance.RegisterObj<GFX>("Summon", string.Empty, 10);
        ObjectPool.instance.RegisterObj<GFX>("Rebirth", string.Empty, 33);

        ObjectPool.instance.RegisterObj<GFX>("RewardBoom", string.Empty, 5);
        ObjectPool.instance.RegisterObj<GFXS>("BossSkill", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFX>("BossSkillHIT", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("AcquireSkillBuff", string.Empty, 2);
        ObjectPool.instance.RegisterObj<GFXS>("AcquireCoinBuff", string.Empty, 10);
        ObjectPool.instance.RegisterObj<GFXS>("AcquireGemBuff", string.Empty, 2);
        ObjectPool.instance.RegisterObj<GFX>("CashSkill2", string.Empty, 5);
        ObjectPool.instance.RegisterObj<GFXS>("ReincarnEffect", string.Empty, 1);
        #endregion
        #region 小天使特效
        // Pet laser and hit effects have larger counts, up to 40 for the hit effect.
        ObjectPool.instance.RegisterObj<GFX>("PetLaser_R", string.Empty, 15);
        ObjectPool.instance.RegisterObj<GFX>("PetLaser_B", string.Empty, 5);
        ObjectPool.instance.RegisterObj<GFX>("PetLaser_G", string.Empty, 6);
        ObjectPool.instance.RegisterObj<GFX>("PetLaser_Y", string.Empty, 8);
        ObjectPool.instance.RegisterObj<GFX>("PetLaser_RB", string.Empty, 18);
        ObjectPool.instance.RegisterObj<GFX>("PetLaser_HIT", string.Empty, 40);
        ObjectPool.instance.RegisterObj<GFXS>("TonTon", string.Empty, 1);
        #endregion
        #region 其他特效
        ObjectPool.instance.RegisterObj<GFXS>("EmLevelUP", string.Empty, 10);
        ObjectPool.instance.RegisterObj<GFX>("BuyItem", string.Empty, 5);
        ObjectPool.instance.RegisterObj<GFX>("EMEranS", string.Empty, 2);
        ObjectPool.instance.RegisterObj<GFX>("EMEranA", string.Empty, 2);
        ObjectPool.instance.RegisterObj<GFX>("Latkmahon", string.Empty, 6);
        ObjectPool.instance.RegisterObj<GFX>("Ratkmahon", string.Empty, 6);
        ObjectPool.instance.RegisterObj<GFX>("GKLatkmahon", string.Empty, 2);
        ObjectPool.instance.RegisterObj<GFX>("GKRatkmahon", string.Empty, 2);
        #endregion
        #region 課金寵物UP(part1)
        // The numbered keys are pool names exactly as written; nothing in this class fetches them,
        // so any use is by matching string elsewhere.
        ObjectPool.instance.RegisterObj<GFXS>("100", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("101", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("102", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("103", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("104", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("105", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("106", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("107", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("108", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("109", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("110", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("111", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("112", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("113", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("114", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("115", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("116", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("117", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("118", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("119", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("120", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("121", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("122", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("123", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("124", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("125", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("126", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("127", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("128", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("129", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("130", string.Empty, 1);
        #endregion
        #region 課金寵物UP(part2)
        ObjectPool.instance.RegisterObj<GFXS>("201", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("202", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("203", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("204", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("205", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("206", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("207", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("208", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("209", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("210", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("211", string.Empty, 1);
        #endregion
        #region 課金寵物UP(part3)
        ObjectPool.instance.RegisterObj<GFXS>("301", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("302", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("303", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("304", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("305", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("306", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("307", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("308", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("309", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("310", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("311", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("312", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("313", string.Empty, 1);
        #endregion
        #region 課金寵物DOWN
        ObjectPool.instance.RegisterObj<GFX>("400", string.Empty, 10);
        ObjectPool.instance.RegisterObj<GFX>("401", string.Empty, 10);
        ObjectPool.instance.RegisterObj<GFX>("402", string.Empty, 10);
        ObjectPool.instance.RegisterObj<GFX>("403", string.Empty, 10);
        ObjectPool.instance.RegisterObj<GFX>("404", string.Empty, 10);
        ObjectPool.instance.RegisterObj<GFX>("405", string.Empty, 10);
        ObjectPool.instance.RegisterObj<GFX>("406", string.Empty, 10);
        ObjectPool.instance.RegisterObj<GFX>("407", string.Empty, 10);
        ObjectPool.instance.RegisterObj<GFX>("408", string.Empty, 10);
        ObjectPool.instance.RegisterObj<GFX>("409", string.Empty, 10);
        ObjectPool.instance.RegisterObj<GFX>("410", string.Empty, 10);
        #endregion
        #region 課金寵物連攻(part1)
        ObjectPool.instance.RegisterObj<GFXS>("501", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("502", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("503", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("504", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("505", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("506", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("507", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("508", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("509", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("510", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("511", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("512", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("513", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("514", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("515", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("516", string.Empty, 1);
        #endregion
        #region 課金寵物連攻(part2)
        ObjectPool.instance.RegisterObj<GFXS>("601", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("602", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("603", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("604", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("605", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("606", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("607", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("608", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("609", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("610", string.Empty, 1);
        #endregion

        #region 升級寵物特效
        #region 課金寵物UP(part1)
        // The same number ranges are registered a second time under names prefixed "ShowEF/ef",
        // separate entries from the plain numbered keys above.
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef100", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef101", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef102", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef103", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef104", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef105", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef106", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef107", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef108", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef109", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef110", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef111", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef112", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef113", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef114", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef115", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef116", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef117", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef118", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef119", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef120", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef121", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef122", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef123", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef124", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef125", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef126", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef127", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef128", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef129", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef130", string.Empty, 1);
        #endregion
        #region 課金寵物UP(part2)
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef201", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef202", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef203", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef204", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef205", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef206", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef207", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef208", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef209", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef210", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef211", string.Empty, 1);
        #endregion
        #region 課金寵物UP(part3)
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef301", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef302", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef303", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef304", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef305", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef306", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef307", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef308", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef309", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef310", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef311", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef312", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef313", string.Empty, 1);
        #endregion
        #region 課金寵物Down
        ObjectPool.instance.RegisterObj<GFX>("ShowEF/ef400", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFX>("ShowEF/ef401", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFX>("ShowEF/ef402", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFX>("ShowEF/ef403", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFX>("ShowEF/ef404", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFX>("ShowEF/ef405", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFX>("ShowEF/ef406", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFX>("ShowEF/ef407", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFX>("ShowEF/ef408", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFX>("ShowEF/ef409", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFX>("ShowEF/ef410", string.Empty, 1);
        #endregion
        #region 課金寵物連攻(part1)
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef501", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef502", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef503", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef504", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef505", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef506", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef507", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef508", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef509", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef510", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef511", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef512", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef513", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef514", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef515", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef516", string.Empty, 1);
        #endregion
        #region 課金寵物連攻(part2)
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef601", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef602", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef603", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef604", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef605", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef606", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef607", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef608", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef609", string.Empty, 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowEF/ef610", string.Empty, 1);
        #endregion
        #endregion
        #endregion
    }

    /// <summary>
    /// 角色介面
    /// </summary>
    /// <param name="i_go"></param>
    void OnChMenuButClick(GameObject i_go)
    {
        // Same pattern in all five menu handlers. Pressing another menu switches to it, opens the
        // panel and may show an ad. Pressing the selected menu closes the panel if it is open and
        // reopens it if it is closed.
        if (m_NowMenu != 0)
        {
            m_Battle = BattleReport.On;
            m_NowMenu = 0;
            m_Clontrol.m_FeaturesPanelUI.SetActive(true);
            m_Clontrol.m_CharacterSkillField.OpenUI();
            m_Clontrol.m_SummonPetField.CloseUI();
            m_Clontrol.m_ArtifactField.CloseUI();
            m_Clontrol.m_OtherItemField.CloseUI();
            m_Clontrol.m_EquipmentField.CloseUI();
            m_Clontrol.m_info.transform.localPosition = new Vector3(transform.localPosition.x + 5000, transform.localPosition.y, transform.localPosition.z);
            // The ad needs all three conditions: a roll under m_NotAdProbability, a saved level
            // above m_NotAdLevel, and isVIP equal to 0. With probability 20, Random.Range(0, 100)
            // returns 0..99, so rolls 0..19 pass, a 20% chance.
            if (UnityEngine.Random.Range(0, 100) < m_NotAdProbability && (int)PXSave.instance.NowLevel > m_NotAdLevel && (int)PXSave.instance.isVIP == 0)
            {
                AdsController.BilOsanaShowADS(false, false, false);
            }
        }
        else if (m_NowMenu == 0 && m_Clontrol.m_FeaturesPanelUI.activeSelf)
        {
            // Closing the panel also brings the info object back on screen at (0, -100), the
            // reverse of parking it 5000 units to the right.
            m_Clontrol.m_FeaturesPanelUI.SetActive(false);
            m_Clontrol.m_info.transform.localPosition = new Vector3(0, -100, transform.localPosition.z);
        }
        else if (m_NowMenu == 0 && !m_Clontrol.m_FeaturesPanelUI.activeSelf)
        {
            m_Clontrol.m_FeaturesPanelUI.SetActive(true);
            m_Clontrol.m_info.transform.localPosition = new Vector3(transform.localPosition.x + 5000, transform.localPosition.y, transform.localPosition.z);
        }
    }

    /// <summary>
    /// 寵物介面
    /// </summary>
    /// <param name="i_go"></param>
    void OnPetMenuButClick(GameObject i_go)
    {
        // Pet menu, index 1; same switch-or-toggle logic as the character menu.
        if (m_NowMenu != 1)
        {
            m_Battle = BattleReport.On;
            m_NowMenu = 1;
            m_Clontrol.m_FeaturesPanelUI.SetActive(true);
            m_Clontrol.m_CharacterSkillField.CloseUI();
            m_Clontrol.m_SummonPetField.OpenUI();
            m_Clontrol.m_ArtifactField.CloseUI();
            m_Clontrol.m_OtherItemField.CloseUI();
            m_Clontrol.m_EquipmentField.CloseUI();
            m_Clontrol.m_info.transform.localPosition = new Vector3(transform.localPosition.x + 5000, transform.localPosition.y, transform.localPosition.z);
            if (UnityEngine.Random.Range(0, 100) < m_NotAdProbability && (int)PXSave.instance.NowLevel > m_NotAdLevel && (int)PXSave.instance.isVIP == 0)
            {
                AdsController.BilOsanaShowADS(false, false, false);
            }
        }
        else if (m_NowMenu == 1 && m_Clontrol.m_FeaturesPanelUI.activeSelf)
        {
            m_Clontrol.m_FeaturesPanelUI.SetActive(false);
            m_Clontrol.m_info.transform.localPosition = new Vector3(0, -100, transform.localPosition.z);
        }
        else if (m_NowMenu == 1 && !m_Clontrol.m_FeaturesPanelUI.activeSelf)
        {
            m_Clontrol.m_FeaturesPanelUI.SetActive(true);
            m_Clontrol.m_info.transform.localPosition = new Vector3(transform.localPosition.x + 5000, transform.localPosition.y, transform.localPosition.z);
        }
    }

    /// <summary>
    /// 神器介面
    /// </summary>
    /// <param name="i_go"></param>
    void OnAFMenuButClick(GameObject i_go)
    {
        // Artifact menu, index 2; same switch-or-toggle logic.
        if (m_NowMenu != 2)
        {
            m_Battle = BattleReport.On;
            m_NowMenu = 2;
            m_Clontrol.m_FeaturesPanelUI.SetActive(true);
            m_Clontrol.m_CharacterSkillField.CloseUI();
            m_Clontrol.m_SummonPetField.CloseUI();
            m_Clontrol.m_ArtifactField.OpenUI();
            m_Clontrol.m_OtherItemField.CloseUI();
            m_Clontrol.m_EquipmentField.CloseUI();
            m_Clontrol.m_info.transform.localPosition = new Vector3(transform.localPosition.x + 5000, transform.localPosition.y, transform.localPosition.z);
            if (UnityEngine.Random.Range(0, 100) < m_NotAdProbability && (int)PXSave.instance.NowLevel > m_NotAdLevel && (int)PXSave.instance.isVIP == 0)
            {
                AdsController.BilOsanaShowADS(false, false, false);
            }
        }
        else if (m_NowMenu == 2 && m_Clontrol.m_FeaturesPanelUI.activeSelf)
        {
            m_Clontrol.m_FeaturesPanelUI.SetActive(false);
            m_Clontrol.m_info.transform.localPosition = new Vector3(0, -100, transform.localPosition.z);
        }
        else if (m_NowMenu == 2 && !m_Clontrol.m_FeaturesPanelUI.activeSelf)
        {
            m_Clontrol.m_FeaturesPanelUI.SetActive(true);
            m_Clontrol.m_info.transform.localPosition = new Vector3(transform.localPosition.x + 5000, transform.localPosition.y, transform.localPosition.z);
        }
    }

    /// <summary>
    /// 課金介面
    /// </summary>
    /// <param name="i_go"></param>
    void OnOtMenuButClick(GameObject i_go)
    {
        if (m_NowMenu != 3)
        {
            // Opening the shop menu turns battle reporting Off, so BeforeReportBattle uploads
            // nothing while the shop is shown. Closing it through this button or OffUI turns
            // reporting back On.
            m_Battle = BattleReport.Off;
            m_NowMenu = 3;
            m_Clontrol.m_FeaturesPanelUI.SetActive(true);
            m_Clontrol.m_CharacterSkillField.CloseUI();
            m_Clontrol.m_SummonPetField.CloseUI();
            m_Clontrol.m_ArtifactField.CloseUI();
            m_Clontrol.m_OtherItemField.OpenUI();
            m_Clontrol.m_EquipmentField.CloseUI();
            m_Clontrol.m_info.transform.localPosition = new Vector3(transform.localPosition.x + 5000, transform.localPosition.y, transform.localPosition.z);
            if (UnityEngine.Random.Range(0, 100) < m_NotAdProbability && (int)PXSave.instance.NowLevel > m_NotAdLevel && (int)PXSave.instance.isVIP == 0)
            {
                AdsController.BilOsanaShowADS(false, false, false);
            }
        }
        else if (m_NowMenu == 3 && m_Clontrol.m_FeaturesPanelUI.activeSelf)
        {
            m_Battle = BattleReport.On;
            m_Clontrol.m_FeaturesPanelUI.SetActive(false);
            m_Clontrol.m_info.transform.localPosition = new Vector3(0, -100, transform.localPosition.z);
        }
        else if (m_NowMenu == 3 && !m_Clontrol.m_FeaturesPanelUI.activeSelf)
        {
            m_Battle = BattleReport.Off;
            m_Clontrol.m_FeaturesPanelUI.SetActive(true);
            // Reopening the shop panel also reopens its field explicitly, as the equipment menu
            // does.
            m_Clontrol.m_OtherItemField.OpenUI();
            m_Clontrol.m_info.transform.localPosition = new Vector3(transform.localPosition.x + 5000, transform.localPosition.y, transform.localPosition.z);
        }
    }

    /// <summary>
    /// 裝備介面
    /// </summary>
    /// <param name="go"></param>
    void OnEmMenuButClick(GameObject go)
    {
        if (m_NowMenu != 4)
        {
            // Equipment menu, index 4; same switch-or-toggle logic.
            m_Battle = BattleReport.On;
            m_NowMenu = 4;
            m_Clontrol.m_FeaturesPanelUI.SetActive(true);
            m_Clontrol.m_CharacterSkillField.CloseUI();
            m_Clontrol.m_SummonPetField.CloseUI();
            m_Clontrol.m_ArtifactField.CloseUI();
            m_Clontrol.m_OtherItemField.CloseUI();
            m_Clontrol.m_EquipmentField.OpenUI();
            m_Clontrol.m_info.transform.localPosition = new Vector3(transform.localPosition.x + 5000, transform.localPosition.y, transform.localPosition.z);
            if (UnityEngine.Random.Range(0, 100) < m_NotAdProbability && (int)PXSave.instance.NowLevel > m_NotAdLevel && (int)PXSave.instance.isVIP == 0)
            {
                AdsController.BilOsanaShowADS(false, false, false);
            }
        }
        else if (m_NowMenu == 4 && m_Clontrol.m_FeaturesPanelUI.activeSelf)
        {
            m_Clontrol.m_FeaturesPanelUI.SetActive(false);
            m_Clontrol.m_info.transform.localPosition = new Vector3(0, -100, transform.localPosition.z);
        }
        else if (m_NowMenu == 4 && !m_Clontrol.m_FeaturesPanelUI.activeSelf)
        {
            m_Clontrol.m_FeaturesPanelUI.SetActive(true);
            m_Clontrol.m_EquipmentField.OpenUI();
            m_Clontrol.m_info.transform.localPosition = new Vector3(transform.localPosition.x + 5000, transform.localPosition.y, transform.localPosition.z);
        }
    }

    void OffUI(GameObject i_go)
    {
        // Closes whichever panel is open without changing m_NowMenu, so the next press of that
        // menu's button takes its reopen branch. It also turns reporting back On in case the shop
        // had turned it Off.
        m_Battle = BattleReport.On;
        m_Clontrol.m_FeaturesPanelUI.SetActive(false);
        m_Clontrol.m_info.transform.localPosition = new Vector3(0, -100, transform.localPosition.z);
    }

    /// <summary>
    /// 設定等級
    /// </summary>
    /// <param name="i_level"></param>
    private void SetLevel(int i_level)
    {
        // Loads the background at the given index of m_BGList; the callers pass the scene index,
        // not the level.
        m_LevelSceneBG.LoadLevel(i_level);
    }

    /// <summary>
    /// 換關卡
    /// </summary>
    /// <param name="i_level"></param>
    private void ExChangeLevel(int i_level)
    {
        // Swaps the background during play; used by ExChangeWait and ReincarnAnimation.
        m_LevelSceneBG.ExchangeLevel(i_level);
    }

    /// <summary>
    /// 角色切換
    /// </summary>
    public void ExChangeHero()
    {
        // The caller must already have set m_Character to the new index. The old character is
        // hidden before m_NowCharacter is replaced, so exactly one character stays visible.
        m_NowCharacter.CloseCharacter();
        m_NowCharacter = m_AllCharacter[m_Character];
        m_NowCharacter.OpenCharacter();
        UIUpdateNOW();
        for (int i_AFicon = 0; i_AFicon < ArtifactForm.instance.GetAFHaveCount(); i_AFicon++)
        {
            // Artifact labels are refreshed for every owned artifact.
            m_Clontrol.m_ArtifactField.m_AFItem[i_AFicon].SetLang();
        }
        #region 技能檢查
        for (int i_chSkill = 0; i_chSkill < m_Clontrol.m_HeroSkill.Length; i_chSkill++)
        {
            // Skill icons follow the new character index.
            m_Clontrol.m_HeroSkill[i_chSkill].SetSkillIcon(m_Character);
        }
        #endregion
        // The choice is saved right away with the true flag, before the entrance animation starts.
        PXSave.save(true);
        // The new hero rises in with the same entrance movement LoginGame uses.
        StartCoroutine(HeroTheBattlefield());
    }

    /// <summary>
    /// 開啟英雄列表
    /// </summary>
    public void GetHero()
    {
        // Opens the hero selection UI through m_HeroChange.
        m_HeroChange.SetUI();
    }

    /// <summary>
    /// 英雄上場
    /// </summary>
    /// <returns></returns>
    IEnumerator HeroTheBattlefield()
    {
        if (HeroForm.m_1xx != null)
        {
            // Every hero effect object that exists is opened at the hero's position before the
            // hero moves.
            HeroForm.m_1xx.SetOpen(m_NowCharacter.transform.position);
        }
        if (HeroForm.m_2xx != null)
        {
            HeroForm.m_2xx.SetOpen(m_NowCharacter.transform.position);
        }
        if (HeroForm.m_3xx != null)
        {
            HeroForm.m_3xx.SetOpen(m_NowCharacter.transform.position);
        }
        if (HeroForm.m_5xx != null)
        {
            HeroForm.m_5xx.SetOpen(m_NowCharacter.transform.position);
        }
        if (HeroForm.m_6xx != null)
        {
            HeroForm.m_6xx.SetOpen(m_NowCharacter.transform.position);
        }

        // The hero is dropped to y = -750 and each fixed step moves it 20% of the remaining way
        // toward -35. From -750 the first step lands near -607, and the gap shrinks by 0.8 per
        // step, so 715 units fall under one unit after about 30 steps. The int cast truncates
        // toward zero, so -35.5 already reads as -35 and ends the loop.
        m_NowCharacter.transform.localPosition = new Vector3(0, -750, 0);
        int ChY = Mathf.Min((int)m_NowCharacter.transform.localPosition.y, -35);
        while (ChY < -35)
        {
            ChY = Mathf.Min((int)m_NowCharacter.transform.localPosition.y, -35);
            m_NowCharacter.transform.localPosition = Vector3.Lerp(new Vector3(0, ChY, 0), new Vector3(0, -35, 0), 0.2f);
            yield return new WaitForFixedUpdate();
        }
        // Only the m_1xx and m_3xx effects are closed after the entrance; the others stay open and
        // keep following the hero in Update.
        if (HeroForm.m_1xx != null)
        {
            HeroForm.m_1xx.SetClose();
        }
        if (HeroForm.m_3xx != null)
        {
            HeroForm.m_3xx.SetClose();
        }
    }

    /// <summary>
    /// 遊戲開始
    /// </summary>
    public void StartGame()
    {
        // A value of -1 means no hero has been chosen yet, so the first character is used.
        if (m_Character == -1)
        {
            m_Character = 0;
        }
        // Asks the server for its time; the LoadServerTime callback starts the local play-time
        // count and the five-minute check.
        ZallaDexLogin.GameServer.LoadServerTime(LoadServerTime);
        // Localization text doubles as remote settings: when a key's text differs from the key
        // itself, the text is parsed as an int and any nonzero value turns the flag on. For
        // example, "1" enables the flag; "0" or non-numeric text leaves 0 and disables it.
        int TestCharater = 0;
        if (TextLocalization.Language.text("CFire") != "CFire")
        {
            int.TryParse(TextLocalization.Language.text("CFire"), out TestCharater);
        }
        if (TestCharater == 0)
        {
            m_ChangeCharacter1 = false;
        }
        else
        {
            m_ChangeCharacter1 = true;
        }
        // The variable is reset before each key because, when a key is not configured, TryParse is
        // skipped and the previous key's value would otherwise carry over.
        TestCharater = 0;
        if (TextLocalization.Language.text("CLight") != "CLight")
        {
            int.TryParse(TextLocalization.Language.text("CLight"), out TestCharater);
        }
        if (TestCharater == 0)
        {
            m_ChangeCharacter2 = false;
        }
        else
        {
            m_ChangeCharacter2 = true;
        }
        TestCharater = 0;
        if (TextLocalization.Language.text("CWind") != "CWind")
        {
            int.TryParse(TextLocalization.Language.text("CWind"), out TestCharater);
        }
        if (TestCharater == 0)
        {
            m_ChangeCharacter3 = false;
        }
        else
        {
            m_ChangeCharacter3 = true;
        }
        TestCharater = 0;
        if (TextLocalization.Language.text("CIce") != "CIce")
        {
            int.TryParse(TextLocalization.Language.text("CIce"), out TestCharater);
        }
        if (TestCharater == 0)
        {
            m_ChangeCharacter4 = false;
        }
        else
        {
            m_ChangeCharacter4 = true;
        }
        // The hero list and the artifact, pet, equipment and daily-boss data are prepared before
        // the UI below reads them.
        m_HeroChange.Init();
        ArtifactForm.CheckNextAF();
        PetForm.CheckPetEX();
        EquipmentFrom.CheckInitEM();
        m_DailyBossUI.Init();
        // int.TryParse writes 0 on failure, so a configured but non-numeric value sets the
        // threshold to 0 rather than keeping the default.
        if (TextLocalization.Language.text("notAdLevel") != "notAdLevel")
        {
            int.TryParse(TextLocalization.Language.text("notAdLevel"), out m_NotAdLevel);
        }
        if (TextLocalization.Language.text("notAdProbability") != "notAdProbability")
        {
            int.TryParse(TextLocalization.Language.text("notAdProbability"), out m_NotAdProbability);
        }

        m_Clontrol.m_CharacterSkillField.OpenUI();

        #region 英雄設定
        // From here the character, artifact, skill, guild and pet panels are filled from the saved
        // forms before the battle is drawn.
        m_Clontrol.m_CharacterSkillField.m_HeroReItem.SetItem((int)m_CharacterLV);

        #region 神器設定
        for (int i_AFicon = 0; i_AFicon < ArtifactForm.instance.GetAFHaveCount(); i_AFicon++)
        {
            // int.Parse throws when the stored artifact value is not an integer.
            m_Clontrol.m_ArtifactField.m_AFItem[i_AFicon].SetInfor(int.Parse(ArtifactForm.instance.GetAFHave(i_AFicon, 0)));
        }
        #endregion

        #region 技能設定
        for (int i_chSkill = 0; i_chSkill < m_Clontrol.m_CharacterSkillField.m_HeroSkillItem.Length; i_chSkill++)
        {
            m_Clontrol.m_CharacterSkillField.m_HeroSkillItem[i_chSkill].SetItem(m_Character, (int)m_CharacterLV, HeroSkillForm.instance.GetSkillLv(i_chSkill), PXSave.instance.coin);
        }
        #endregion
        #region 使用技能檢查
        for (int i_chSkill = 0; i_chSkill < m_Clontrol.m_HeroSkill.Length; i_chSkill++)
        {
            // Active-skill buttons are set for the chosen character index.
            m_Clontrol.m_HeroSkill[i_chSkill].SetSkill(m_Character);
        }
        #endregion
        #region 公會技能
        m_Clontrol.m_FriendSkill.SetSkill();
        m_Clontrol.m_GuildSkill.SetSkill();
        #endregion
        #region 小天使技能
        for (int i_Pt = 0; i_Pt < m_Pet.Length; i_Pt++)
        {
            m_Clontrol.m_SummonPetField.m_Item[i_Pt].SetItem(PetForm.instance.GetLv(i_Pt), PetForm.instance.GetPetState(i_Pt), PXSave.instance.coin, PetForm.instance.GetEvolution(i_Pt));
        }
        for (int i_Pt = 0; i_Pt < m_Pet.Length; i_Pt++)
        {
            m_Clontrol.m_SummonPetField.m_Item[i_Pt].SetItem(PetForm.instance.GetLv(i_Pt), PetForm.instance.GetPetState(i_Pt), PXSave.instance.coin, PetForm.instance.GetEvolution(i_Pt));
        }
        #endregion

        m_Clontrol.m_CharacterSkillField.m_HeroItem.SetItem(m_Character, (int)m_CharacterLV);
        #endregion
        #region 所有資料檢查

        // HUD values are refreshed once after all panels are filled.
        PXHUD.instance.AllUpdateHUD();
        #endregion

        #region 離線金幣按鈕開啟設定
        // The offline-coin button appears only when the saved OfflineCoin timestamp has a year at
        // or after the fixed cutoff in the code, and at least one pet is owned. A timestamp that
        // was never set (year 1) keeps it hidden.
        if (PXSave.instance.OfflineCoin.Year >= 2017)
        {
            if (m_PetCount > 0)
            {
                m_Clontrol.m_OfflineCoinBtn.SetActive(true);
            }
        }
        #endregion

        #region 課金寵物武器按鈕開啟設定
        // The pet-weapon button shows when either the live or the stored count is positive.
        if (m_PetUPWeapon > 0 || m_ItemPetUPWeapon > 0)
        {
            m_Clontrol.m_PetWeaponBtn.SetActive(true);
        }
        else
        {
            m_Clontrol.m_PetWeaponBtn.SetActive(false);
        }
        #endregion

        #region 每日任務按鈕開啟設定
        // The daily-boss count comes from the server's KillDayBoss achievement. The button is
        // hidden once the daily task is achieved, m_Daily is 1, or five daily bosses were beaten.
        // Otherwise its sprite follows count modulo the number of daily bosses: with three, a
        // count of 4 gives 4 % 3 = 1 and the second sprite.
        PXSave.instance.DailyBoss = ZallaDexLogin.GameServer.Achieve["KillDayBoss"].AsInt;
        if (DailyBossTask.Daily[0].achieved || m_Daily == 1 || PXSave.instance.DailyBoss == 5)
        {
            m_Clontrol.m_DailyBossBtn.SetActive(false);
        }
        else
        {
            if (PXSave.instance.DailyBoss % m_DailyBoss.Length == 0)
            {
                m_Clontrol.m_DailyBossBtn.GetComponent<UISprite>().spriteName = "dayboss90x90";
            }
            else if (PXSave.instance.DailyBoss % m_DailyBoss.Length == 1)
            {
                m_Clontrol.m_DailyBossBtn.GetComponent<UISprite>().spriteName = "dayboss290x90";
            }
            else
            {
                m_Clontrol.m_DailyBossBtn.GetComponent<UISprite>().spriteName = "dayboss390x90";
            }
            m_Clontrol.m_DailyBossBtn.SetActive(true);
        }
        #endregion

        #region 比賽按鈕開啟設定
        // The rank button needs pstop equal to 1 and at least one reincarnation. Its sprite
        // depends on whether pstate is 0.
        m_isRank = ZallaDexLogin.GameServer.playerStats["pstate"].AsInt;
        m_RankisStart = ZallaDexLogin.GameServer.playerStats["pstop"].AsInt;
        if (m_RankisStart == 1 && PXSave.instance.ReincarnCount > 0)
        {
            if (m_isRank == 0)
            {
                m_Clontrol.m_RankBtn.GetComponent<UISprite>().spriteName = "DayBattle";
            }
            else
            {
                m_Clontrol.m_RankBtn.GetComponent<UISprite>().spriteName = "DayBattle02";
            }
            m_Clontrol.m_RankBtn.SetActive(true);
        }
        else
        {
            m_Clontrol.m_RankBtn.SetActive(false);
        }
        #endregion

        #region 進度條資料設定
        // Artifacts can lower the per-level count below a saved m_LevelPoint. A saved point of 10
        // with a new maximum of 9 is clamped to 9 and the level resumes at its boss (type 2).
        m_LevelPointMax = 10 - (int)(ArtifactForm.instance.m_Level_SD / 100);
        if (m_LevelPoint >= m_LevelPointMax)
        {
            m_isType = 2;
            m_LevelPoint = m_LevelPointMax;
        }
        else
        {
            m_isType = 0;
        }
        #endregion

        // i_level is the one-based level shown to the player. The scene changes every five levels
        // and cycles through m_BGList: NowLevel 12 gives 12 / 5 = 2, so scene 2 when there are
        // more than two backgrounds.
        int i_level = (int)PXSave.instance.NowLevel + 1;
        int i_zScenes = (int)PXSave.instance.NowLevel / 5 % m_LevelSceneBG.m_BGList.Length;
        StartCoroutine(LoginGame(i_zScenes, i_level));
    }

    /// <summary>
    /// 登入遊戲流程
    /// </summary>
    /// <param name="i_scenes"></param>
    /// <param name="i_level"></param>
    /// <returns></returns>
    private IEnumerator LoginGame(int i_scenes, int i_level)
    {
        // Start-up sequence: background, monster set, fade-in, labels, hero entrance, pets, first
        // monster, UI slide-in, and finally reporting and the background loops.
        SetLevel(i_scenes);

        #region 預載怪物
        // Pooled monsters and flying rewards are prepared only here, once per login.
        BakemonoInit();
        #endregion

        #region 普通怪生成
        // The monster set is picked at random (0..5) for the loaded map.
        m_BakemonoType = UnityEngine.Random.Range(0, 6);
        m_LevelBakemono.BakamonoInit(m_LevelSceneBG.m_NowBGT.m_MapNumber, m_BakemonoType);
        #endregion

        #region 渐明
        // Each fixed step moves the overlay alpha 10% of the way from alpha + deltaTime toward 1.
        // Lerp alone never lands on exactly 1, but once alpha is within one deltaTime of 1 the
        // starting value exceeds 1, the Lerp result is above 1 and Min clamps it to exactly 1,
        // which ends the loop.
        float i_a = Mathf.Min(m_LevelSceneBG.m_Reflective.color.a + Time.deltaTime, 1);
        while (i_a != 1)
        {
            i_a = Mathf.Min(Mathf.Lerp(m_LevelSceneBG.m_Reflective.color.a + Time.deltaTime, 1, 0.1f), 1);
            m_LevelSceneBG.m_Reflective.color = new Color(i_a, i_a, i_a, i_a);
            yield return new WaitForFixedUpdate();
        }
        // Effect first, dust 1.5 s later.
        m_LevelSceneBG.m_Effect.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        m_LevelSceneBG.m_Dust.SetActive(true);
        #endregion

        #region UILabel資料更新
        // Label rule used after every level change. A non-boss type shows "point / max" and the
        // level number. A boss shows "BOSS" with "MINI", or "POWER" when the displayed level is a
        // multiple of 5: level 13 gives MINI, level 15 gives POWER.
        if (m_isType != 2)
        {
            m_Clontrol.m_LevelPointLabel.text = m_LevelPoint + " / " + m_LevelPointMax;
            m_Clontrol.m_LevelLabel.text = ((int)PXSave.instance.NowLevel + 1).ToString();
        }
        else if (m_isType == 2 && (i_level) % 5 != 0)
        {
            m_Clontrol.m_LevelPointLabel.text = "BOSS";
            m_Clontrol.m_LevelLabel.text = "MINI";
        }
        else if (m_isType == 2 && (i_level) % 5 == 0)
        {
            m_Clontrol.m_LevelPointLabel.text = "BOSS";
            m_Clontrol.m_LevelLabel.text = "POWER";
        }
        // Daily-boss entry becomes clickable once the labels are set.
        m_Clontrol.m_EnterDailyBut.SetActive(true);
        #endregion

        yield return new WaitForSeconds(0.5f);

        #region 英雄上場
        // The hero is opened and dropped to y = -750 while the overlay is still dark; it rises
        // only after the fade-out below.
        m_NowCharacter = m_AllCharacter[m_Character];
        m_NowCharacter.OpenCharacter();
        if (HeroForm.m_1xx != null)
        {
            HeroForm.m_1xx.SetOpen(m_NowCharacter.transform.position);
        }
        if (HeroForm.m_2xx != null)
        {
            HeroForm.m_2xx.SetOpen(m_NowCharacter.transform.position);
        }
        if (HeroForm.m_3xx != null)
        {
            HeroForm.m_3xx.SetOpen(m_NowCharacter.transform.position);
        }
        if (HeroForm.m_5xx != null)
        {
            HeroForm.m_5xx.SetOpen(m_NowCharacter.transform.position);
        }
        if (HeroForm.m_6xx != null)
        {
            HeroForm.m_6xx.SetOpen(m_NowCharacter.transform.position);
        }
        m_NowCharacter.transform.localPosition = new Vector3(0, -750, 0);

        // 完成Loading
        Loading.Hide();

        // Subtracts deltaTime per fixed step and clamps at 0 so the loop can end exactly.
        while (i_a != 0)
        {
            i_a = Mathf.Max(m_LevelSceneBG.m_Reflective.color.a - Time.deltaTime, 0);
            m_LevelSceneBG.m_Reflective.color = new Color(i_a, i_a, i_a, i_a);
            yield return new WaitForFixedUpdate();
        }
        // Same 20%-per-step rise as HeroTheBattlefield.
        int ChY = Mathf.Min((int)m_NowCharacter.transform.localPosition.y, -35);
        while (ChY < -35)
        {
            ChY = Mathf.Min((int)m_NowCharacter.transform.localPosition.y, -35);
            m_NowCharacter.transform.localPosition = Vector3.Lerp(new Vector3(0, ChY, 0), new Vector3(0, -35, 0), 0.2f);
            yield return new WaitForFixedUpdate();
        }
        #endregion
        if (HeroForm.m_1xx != null)
        {
            HeroForm.m_1xx.SetClose();
        }
        if (HeroForm.m_3xx != null)
        {
            HeroForm.m_3xx.SetClose();
        }

        #region 寵物上場
        m_LevelSceneBG.m_Effect.SetActive(false);
        // Living pets (state 1 or 2) come in one at a time, 0.1 s apart. Dead pets (state 3) get
        // their countdown text and start RebornPet. Any other state is skipped without waiting.
        for (int i = 0; i < m_Pet.Length; i++)
        {
            if (PetForm.instance.GetPetState(i) == 1 || PetForm.instance.GetPetState(i) == 2)
            {
                m_Pet[i].OpenPet(1);
            }
            else if (PetForm.instance.GetPetState(i) == 3)
            {
                // The reborn time is stored as a local-clock date string. TimeSpan.Hours, Minutes
                // and Seconds are not zero-padded and leave out days, so 1 h 5 min 3 s shows
                // "1:5:3".
                DateTime _reborntime = Convert.ToDateTime(PetForm.instance.GetRebornTime(i));
                TimeSpan _all = _reborntime.Subtract(DateTime.Now);
                int _hh = _all.Hours;
                int _mm = _all.Minutes;
                int _ss = _all.Seconds;
                m_Clontrol.m_SummonPetField.m_Item[i].SetItem(PetForm.instance.GetLv(i), PetForm.instance.GetPetState(i), PXSave.instance.coin, PetForm.instance.GetEvolution(i));
                m_Clontrol.m_SummonPetField.m_Item[i].m_BtnText.text = _hh + ":" + _mm + ":" + _ss;
                StartCoroutine(RebornPet());
            }
            else
            {
                continue;
            }
            yield return new WaitForSeconds(0.1f);
        }
        #endregion

        // The first monster starts arriving while the UI bars slide in.
        StartCoroutine(NextBakemono(m_isType));

        // Both bars move 20% of their remaining distance toward 0 per fixed step; the loop stops
        // as soon as either one reaches 0.
        int TopY = Mathf.Max((int)m_Clontrol.m_TopUI.localPosition.y, 0);
        int BotY = Mathf.Min((int)m_Clontrol.m_BotUI.localPosition.y, 0);
        while (TopY > 0 && BotY < 0)
        {
            TopY = Mathf.Max((int)m_Clontrol.m_TopUI.localPosition.y, 0);
            BotY = Mathf.Min((int)m_Clontrol.m_BotUI.localPosition.y, 0);
            m_Clontrol.m_TopUI.localPosition = Vector3.Lerp(new Vector3(0, TopY, 0), new Vector3(0, 0, 0), 0.2f);
            m_Clontrol.m_BotUI.localPosition = Vector3.Lerp(new Vector3(0, BotY, 0), new Vector3(0, 0, 0), 0.2f);
            yield return new WaitForFixedUpdate();
        }

        // Reporting and the reward, save and DPS loops start only after the scene is fully shown.
        m_Battle = BattleReport.On;
        // The handle is kept so HeroReincarnGO can stop the waiting reward.
        m_FlyRewardRoutine = StartCoroutine(FlyRewardShow());
        StartCoroutine(ServerSave());
        StartCoroutine(DpsUpdate());
    }

    /// <summary>
    /// 刷怪列表
    /// </summary>
    void OnNextLevel()
    {
        // Starts the background scroll and blocks touch until the next monster is placed.
        m_LevelSceneBG.SetSpeed(40, 0.5f);
        m_TouchPanel.SetActive(false);
        m_Clontrol.m_BossBut.SetActive(false);
        m_isType = 0;
        // Advances the level point. Normally a point equal to the maximum (the boss was just
        // beaten) moves to the next level at point 0. Below the maximum it adds one. Above it, it
        // is clamped to the maximum. At NowLevel 3499 or more the level is pinned to 3499 with
        // point 0.
        if (m_LevelPoint == 10 - (int)(ArtifactForm.instance.m_Level_SD / 100) && (int)PXSave.instance.NowLevel < 3499)
        {
            // When the maximum has changed since m_LevelPointMax was last stored, the point is set
            // to the new maximum instead of advancing, so the boss is fought again under the new
            // count.
            if (m_LevelPointMax != (10 - (int)(ArtifactForm.instance.m_Level_SD / 100)))
            {
                m_LevelPoint = (10 - (int)(ArtifactForm.instance.m_Level_SD / 100));
            }
            else
            {
                PXSave.instance.NowLevel = (int)PXSave.instance.NowLevel + 1;
                m_LevelPoint = 0;
            }
        }
        else if (m_LevelPoint < (10 - (int)(ArtifactForm.instance.m_Level_SD / 100)) && (int)PXSave.instance.NowLevel < 3499)
        {
            // With a maximum of 10, points 0..9 count normal kills; reaching 10 makes the next
            // spawn the boss.
            m_LevelPoint++;
        }
        else if (m_LevelPoint > (10 - (int)(ArtifactForm.instance.m_Level_SD / 100)) && (int)PXSave.instance.NowLevel < 3499)
        {
            m_LevelPoint = (10 - (int)(ArtifactForm.instance.m_Level_SD / 100));
        }
        else
        {
            // Level cap: the level stays at 3499 (shown as 3500) and the point restarts at 0.
            PXSave.instance.NowLevel = 3499;
            m_LevelPoint = 0;
        }

        m_LevelPointMax = 10 - (int)(ArtifactForm.instance.m_Level_SD / 100);
        // Type 2 (boss) exactly when the point equals the freshly computed maximum.
        if (m_LevelPoint == m_LevelPointMax)
        {
            m_isType = 2;
        }
        else
        {
            m_isType = 0;
        }
        int i_level = (int)PXSave.instance.NowLevel + 1;
        int i_AZscenes = (int)PXSave.instance.NowLevel % 5;
        int i_zScenes = (int)PXSave.instance.NowLevel / 5 % m_LevelSceneBG.m_BGList.Length;
        // A new scene loads when the level just moved to a multiple of 5 with point 0. Going from
        // NowLevel 14 to 15 gives 15 % 5 = 0 and starts ExChangeWait for scene 15 / 5 = 3 (modulo
        // the number of backgrounds); otherwise the next monster spawns in place.
        if (i_AZscenes == 0 && m_LevelPoint == 0)
        {
            StartCoroutine(ExChangeWait(i_zScenes, i_level));
        }
        else
        {
            StartCoroutine(NextBakemono(m_isType));
        }

        if (m_isType != 2)
        {
            // At the level cap the point label reads "MaxLevel".
            m_Clontrol.m_LevelPointLabel.text = ((int)PXSave.instance.NowLevel == 3499) ? "MaxLevel" : m_LevelPoint + " / " + m_LevelPointMax;
            m_Clontrol.m_LevelLabel.text = ((int)PXSave.instance.NowLevel + 1).ToString();
        }
        else if (m_isType == 2 && (i_level) % 5 != 0)
        {
            m_Clontrol.m_LevelPointLabel.text = "BOSS";
            m_Clontrol.m_LevelLabel.text = "MINI";
        }
        else if (m_isType == 2 && (i_level) % 5 == 0)
        {
            m_Clontrol.m_LevelPointLabel.text = "BOSS";
            m_Clontrol.m_LevelLabel.text = "POWER";
        }
    }

    void OnEnterDailyClick(GameObject i_go)
    {
        // LoadDailyBossScene is passed as the callback to GameServer.Internetconnection.
        ZallaDexLogin.GameServer.Internetconnection(LoadDailyBossScene);
    }

    /// <summary>
    /// 日常入場
    /// </summary>
    void LoadDailyBossScene()
    {
        // The flag blocks a second entry while the daily boss is running. Type 3 marks the daily
        // fight, and m_isPlayBoss stays false until the boss is in place so no timer runs during
        // the transition.
        if (!m_DailyBossScene)
        {
            m_isType = 3;
            m_isPlayBoss = false;
            m_DailyBossScene = true;
            m_TouchPanel.SetActive(false);
            m_Clontrol.m_EnterDailyBut.SetActive(false);
            m_Clontrol.m_BossBut.SetActive(false);
            // Hides the whole container that holds the entry button.
            m_Clontrol.m_EnterDailyBut.transform.parent.gameObject.SetActive(false);

            StartCoroutine(EnterDailyBoss(m_isType));
        }
    }

    private IEnumerator EnterDailyBoss(int i_type)
    {
        // The monster in the field is closed first; EnterDailyBoss replaces m_NowBakemono below.
        m_NowBakemono.Close();
        m_LevelSceneBG.m_MagicArray.SetActive(true);
        yield return new WaitForSeconds(1f);

        #region 漸明
        // Plain fade: alpha rises by deltaTime per fixed step and is clamped to exactly 1, so a
        // full fade takes about one second of fixed steps.
        float i_color = Mathf.Min(m_LevelSceneBG.m_Reflective.color.a + Time.deltaTime, 1);
        while (i_color != 1)
        {
            i_color = Mathf.Min(m_LevelSceneBG.m_Reflective.color.a + Time.deltaTime, 1);
            m_LevelSceneBG.m_Reflective.color = new Color(i_color, i_color, i_color, i_color);
            yield return new WaitForFixedUpdate();
        }
        #endregion

        #region 日常BOSS設定
        m_isPlayBoss = true;
        // Time limit is 30 s scaled by the artifact bonus: a bonus of 100 gives 30 * 2 = 60 s.
        // BossTime fills the bar as count / m_BossTim, relative to the base 30 s, so with a bonus
        // the fraction starts above 1.
        m_BossTimeCount = m_BossTim * (1 + ArtifactForm.instance.m_BossTime_AD / 100);
        m_Clontrol.m_BossTimeBar.fillAmount = 1;
        m_Clontrol.m_BossTimeTxtObj.SetActive(true);

        // Daily bosses rotate by the count beaten so far, modulo the number of daily bosses.
        m_NowBakemono = m_DailyBoss[((int)(float)PXSave.instance.DailyBoss % m_DailyBoss.Length)];
        m_Clontrol.m_BakemonoName.text = TextLocalization.Language.text(m_NowBakemono.name);
        // HP grows by 1.57 per level from the DBH snapshot (taken at daily reset) plus 11, up to
        // exponent 156, then by 1.17 per level above DBH 145, where both thresholds meet. DBH 0
        // gives 18.5 * 1.57^11 ≈ 18.5 * 142.85 ≈ 2643 HP.
        m_BossHP = 18.5f * System.Math.Pow(1.57, System.Math.Min(PXSave.instance.DBH + 11, 156)) * System.Math.Pow(1.17, System.Math.Max(0, PXSave.instance.DBH - 145));
        m_AllBossHP = m_BossHP;
        // Daily coin uses only the base rate, with no artifact or equipment multipliers. For DBH
        // 0: ceil(2643 * (0.02 + 0.00045 * 1)) = ceil(54.05) = 55.
        m_BossMoney = System.Math.Ceiling(m_AllBossHP * (0.02 + 0.00045 * System.Math.Min(PXSave.instance.DBH + 1, 150)));
        m_NowBakemono.SetData(i_type, m_BossHP, m_BossMoney);
        m_Clontrol.m_BakemonoHP.text = ACValue.instance.SetString(m_BossHP) + " HP";
        m_Clontrol.m_BakemonoHPBar.fillAmount = 1;

        m_LevelSceneBG.LoadDailyBoss();
        // Daily bosses appear directly at their fixed position, without the slide-in used by
        // NextBakemono.
        m_NowBakemono.transform.localPosition = m_NowBakemono.m_FixedPos;
        m_NowBakemono.Open();
        m_Clontrol.m_ExitDailyBut.SetActive(true);

        #endregion

        // The magic circle is hidden and the labels switch to "Boss" / "Daily" while the overlay
        // still covers the screen.
        m_LevelSceneBG.m_MagicArray.SetActive(false);
        m_Clontrol.m_LevelPointLabel.text = "Boss";
        m_Clontrol.m_LevelLabel.text = "Daily";

        #region 監測BOSS存在
        // Attack index reset before the timer starts; BossTime turns attacks off for daily bosses
        // anyway.
        m_BossAttackCount = 0;
        StartCoroutine(BossTime());
        #endregion

        #region 漸消
        while (i_color != 0)
        {
            i_color = Mathf.Max(m_LevelSceneBG.m_Reflective.color.a - Time.deltaTime, 0);
            m_LevelSceneBG.m_Reflective.color = new Color(i_color, i_color, i_color, i_color);
            yield return new WaitForFixedUpdate();
        }
        #endregion

        // Touch is enabled only after the overlay has faded out.
        m_TouchPanel.SetActive(true);
    }

    /// <summary>
    /// 日常退場
    /// </summary>
    /// <param name="i_go"></param>
    void OnExitDailyClick(GameObject i_go)
    {
        if (m_DailyBossScene)
        {
            // Clearing m_isKillPet makes a KillPet already in its warning phase skip the kill.
            // Clearing m_isPlayBoss ends the running BossTime loop at its next tick.
            m_isKillPet = false;
            m_DailyBossScene = false;
            m_TouchPanel.SetActive(false);
            m_isPlayBoss = false;
            m_Clontrol.m_ExitDailyBut.SetActive(false);

            // The field fight resumes where it was: the boss if the point had reached the maximum,
            // otherwise normal monsters.
            if (m_LevelPoint == m_LevelPointMax)
            {
                m_isType = 2;
            }
            else
            {
                m_isType = 0;
            }
            // Only i_zScenes is used here; the exit restores that background.
            int i_level = (int)PXSave.instance.NowLevel + 1;
            int i_AZscenes = (int)PXSave.instance.NowLevel % 5;
            int i_zScenes = (int)PXSave.instance.NowLevel / 5 % m_LevelSceneBG.m_BGList.Length;
            StopCoroutine(BossTime());
            // All remaining exit work (fade, monster swap, labels) happens in ExitDailyBoss.
            StartCoroutine(ExitDailyBoss(i_zScenes));
        }
    }

    private IEnumerator ExitDailyBoss(int i_scenes)
    {
        #region 漸明
        // Shared by the manual exit, the daily kill and the daily timeout.
        float i_color = Mathf.Min(m_LevelSceneBG.m_Reflective.color.a + Time.deltaTime, 1);
        while (i_color != 1)
        {
            i_color = Mathf.Min(m_LevelSceneBG.m_Reflective.color.a + Time.deltaTime, 1);
            m_LevelSceneBG.m_Reflective.color = new Color(i_color, i_color, i_color, i_color);
            yield return new WaitForFixedUpdate();
        }
        #endregion

        #region 怪物離開(日常型)
        m_Clontrol.m_EnterDailyBut.SetActive(true);
        // The daily boss is closed before NextBakemono starts; that coroutine first yields before
        // it replaces m_NowBakemono.
        m_NowBakemono.Close();
        StartCoroutine(NextBakemono(m_isType));
        m_LevelSceneBG.ExitDailyBoss(i_scenes);
        #endregion
        // If a field boss was left unbeaten earlier, its retry button comes back.
        if (m_KillBoss)
        {
            m_Clontrol.m_BossBut.SetActive(true);
        }

        int i_level = (int)PXSave.instance.NowLevel + 1;
        // Same label rule as in LoginGame.
        if (m_isType != 2)
        {
            m_Clontrol.m_LevelPointLabel.text = m_LevelPoint + " / " + m_LevelPointMax;
            m_Clontrol.m_LevelLabel.text = ((int)PXSave.instance.NowLevel + 1).ToString();
        }
        else if (m_isType == 2 && (i_level) % 5 != 0)
        {
            m_Clontrol.m_LevelPointLabel.text = "BOSS";
            m_Clontrol.m_LevelLabel.text = "MINI";
        }
        else if (m_isType == 2 && (i_level) % 5 == 0)
        {
            m_Clontrol.m_LevelPointLabel.text = "BOSS";
            m_Clontrol.m_LevelLabel.text = "POWER";
        }

        // Fade-out, clamped to exactly 0.
        while (i_color != 0)
        {
            i_color = Mathf.Max(m_LevelSceneBG.m_Reflective.color.a - Time.deltaTime, 0);
            m_LevelSceneBG.m_Reflective.color = new Color(i_color, i_color, i_color, i_color);
            yield return new WaitForFixedUpdate();
        }
        // After a daily kill, BakemonoisDeath has already raised DailyBoss, so DailyBoss - 1 is
        // the trophy for the boss just beaten; it is collected once the daily task shows as
        // achieved.
        if (DailyBossTask.Daily[0].achieved && DailyBossTask.Trophy[(int)(float)PXSave.instance.DailyBoss - 1].collected == false)
        {
            m_DailyBossUI.Collect();
        }
    }

    /// <summary>
    /// Entered when a level boss is not beaten (timeout or Exit) and after every normal kill while
    /// m_KillBoss stays set. It sets the point to one below the maximum (9 of 10), so play
    /// continues with normal monsters that never advance the level until the player presses Boss.
    /// </summary>
    private void OverBoss()
    {
        m_LevelSceneBG.SetSpeed(40, 0.5f);
        m_KillBoss = true;
        m_TouchPanel.SetActive(false);

        m_LevelPoint = m_LevelPointMax - 1;
        m_isType = 0;

        int i_level = (int)PXSave.instance.NowLevel + 1;
        int i_AZscenes = (int)PXSave.instance.NowLevel % 5;
        int i_zScenes = (int)PXSave.instance.NowLevel / 5 % m_LevelSceneBG.m_BGList.Length;

        // i_level and i_AZscenes are not used here; only the scene index goes to TimeOverBoss.
        StartCoroutine(TimeOverBoss(i_zScenes));
    }

    /// <summary>
    /// BOSS時間到跑掉
    /// </summary>
    /// <returns></returns>
    IEnumerator TimeOverBoss(int i_scenes)
    {
        // A boss slides from its fixed position to the exit point over about 1 / 0.7 ≈ 1.4 s of
        // fixed steps, with touch forced off every step. A normal monster skips the slide and is
        // closed at once, within the calling frame.
        if (m_NowBakemono.m_isBoss)
        {
            float timer = 0.0F;
            while (timer <= 1.0F)
            {
                m_NowBakemono.transform.localPosition = Vector3.Lerp(new Vector3(m_NowBakemono.m_FixedPos.x, m_NowBakemono.m_FixedPos.y), m_BossExitPos.transform.localPosition, timer);
                m_TouchPanel.SetActive(false);
                yield return new WaitForFixedUpdate();
                timer += Time.deltaTime * 0.7f;
            }
        }
        m_NowBakemono.Close();
        // After OverBoss m_isType is 0, so the next spawn is a normal monster.
        StartCoroutine(NextBakemono(m_isType));
        int i_level = (int)PXSave.instance.NowLevel + 1;
        if (m_isType != 2)
        {
            m_Clontrol.m_LevelPointLabel.text = m_LevelPoint + " / " + m_LevelPointMax;
            m_Clontrol.m_LevelLabel.text = ((int)PXSave.instance.NowLevel + 1).ToString();
        }
        else if (m_isType == 2 && (i_level) % 5 != 0)
        {
            m_Clontrol.m_LevelPointLabel.text = "BOSS";
            m_Clontrol.m_LevelLabel.text = "MINI";
        }
        else if (m_isType == 2 && (i_level) % 5 == 0)
        {
            m_Clontrol.m_LevelPointLabel.text = "BOSS";
            m_Clontrol.m_LevelLabel.text = "POWER";
        }
        // The Boss button stays visible while the level boss is pending.
        m_Clontrol.m_BossBut.SetActive(true);
    }

    /// <summary>
    /// BOSS時間到跑掉
    /// </summary>
    /// <returns></returns>
    IEnumerator BossGo()
    {
        // Same exit slide as TimeOverBoss, but it ends in OnNextLevel, which moves the point from
        // one below the maximum up to the boss.
        float timer = 0.0F;
        while (timer <= 1.0F)
        {
            m_NowBakemono.transform.localPosition = Vector3.Lerp(new Vector3(m_NowBakemono.m_FixedPos.x, m_NowBakemono.m_FixedPos.y), m_BossExitPos.transform.localPosition, timer);
            m_TouchPanel.SetActive(false);
            yield return new WaitForFixedUpdate();
            timer += Time.deltaTime * 0.7f;
        }
        m_NowBakemono.Close();
        OnNextLevel();
    }


	/// <summary>
	/// BOSS出現時的按鈕動作
	/// </summary>
	/// <param name="go"></param>
    void OnBossButClick(GameObject go)
    {
        // One button with two meanings. With m_KillBoss set it shows "Boss" and starts a retry;
        // during a boss fight it shows "Exit" and gives the fight up.
        if (HeroForm.m_1xx != null)
        {
            HeroForm.m_1xx.SetOpen(m_NowCharacter.transform.position);
        }
        if (HeroForm.m_3xx != null)
        {
            HeroForm.m_3xx.SetOpen(m_NowCharacter.transform.position);
        }
        m_TouchPanel.SetActive(false);
        m_Clontrol.m_BossBut.SetActive(false);
        if (m_KillBoss)  //RETURN
        {
            // Retry: m_isReturnBoss makes the next spawn reuse m_NotKillBoss. BossGo slides the
            // current monster away and calls OnNextLevel, which brings the point from max - 1 to
            // max, so that spawn is the boss.
            m_isReturnBoss = true;
            m_LevelSceneBG.SetSpeed(40, 0.5f);
            m_KillBoss = false;
            StartCoroutine(BossGo());
        }
        else
        {
            // Give up: the boss is remembered for a later retry. Clearing m_isKillPet cancels a
            // pending pet kill, and clearing m_isPlayBoss ends the BossTime loop at its next tick.
            m_NotKillBoss = m_NowBakemono;
            m_isKillPet = false;
            m_isPlayBoss = false;
            m_isReturnBoss = false;
            OverBoss();
        }
    }

    /// <summary>
    /// 關卡轉場等待
    /// </summary>
    /// <param name="i_scenes"></param>
    /// <param name="i_level"></param>
    /// <returns></returns>
    private IEnumerator ExChangeWait(int i_scenes, int i_level)
    {
        // Scene change every five levels. Daily-boss entry is blocked until the transition
        // finishes, the effect hides the swap, and a new monster set is picked for the new map.
        m_Clontrol.m_EnterDailyBut.SetActive(false);

        m_LevelSceneBG.m_Effect.SetActive(true);
        m_LevelSceneBG.SetSpeed(40, 0.5f);
        yield return new WaitForSeconds(1.5f);

        ExChangeLevel(i_scenes);

        m_BakemonoType = UnityEngine.Random.Range(0, 6);
        m_LevelBakemono.BakamonoInit(m_LevelSceneBG.m_NowBGT.m_MapNumber, m_BakemonoType);
        yield return new WaitForSeconds(1f);
        // The monster starts arriving while the map-name message fades in.
        StartCoroutine(NextBakemono(m_isType));

        int i_BGT = m_LevelSceneBG.m_NowBGT.m_MapNumber;
        string i_BGName = string.Empty;
        // Map numbers 0..8 use their own localization key; any other number uses "Map9".
        switch (i_BGT)
        {
            case 0:
                i_BGName = TextLocalization.Language.text("Map0");
                break;
            case 1:
                i_BGName = TextLocalization.Language.text("Map1");
                break;
            case 2:
                i_BGName = TextLocalization.Language.text("Map2");
                break;
            case 3:
                i_BGName = TextLocalization.Language.text("Map3");
                break;
            case 4:
                i_BGName = TextLocalization.Language.text("Map4");
                break;
            case 5:
                i_BGName = TextLocalization.Language.text("Map5");
                break;
            case 6:
                i_BGName = TextLocalization.Language.text("Map6");
                break;
            case 7:
                i_BGName = TextLocalization.Language.text("Map7");
                break;
            case 8:
                i_BGName = TextLocalization.Language.text("Map8");
                break;
            default:
                i_BGName = TextLocalization.Language.text("Map9");
                break;
        }
        // The number after the map name advances every 50 levels: i_level 76 gives 76 / 50 + 1 =
        // 2.
        m_LevelSceneBG.m_LevelMassageTxt.text = "[FF0000]" + i_BGName + "[-]" + "  " + "[000000]" + (i_level / 50 + 1) + "[-]";    //關卡顯示
        // 漸現
        float i_a = Mathf.Min(m_LevelSceneBG.m_LevelMassageFrom.color.a + Time.deltaTime, 1);
        // Message fades in, waits 0.5 s with the effect off, then fades out.
        while (i_a != 1)
        {
            i_a = Mathf.Min(m_LevelSceneBG.m_LevelMassageFrom.color.a + Time.deltaTime, 1);
            m_LevelSceneBG.m_LevelMassageFrom.color = new Color(i_a, i_a, i_a, i_a);
            yield return new WaitForFixedUpdate();
        }
        m_LevelSceneBG.m_Effect.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        while (i_a != 0)
        {
            i_a = Mathf.Max(m_LevelSceneBG.m_LevelMassageFrom.color.a - Time.deltaTime, 0);
            m_LevelSceneBG.m_LevelMassageFrom.color = new Color(i_a, i_a, i_a, i_a);
            yield return new WaitForFixedUpdate();
        }
        // Daily-boss entry is allowed again once the message has faded out.
        m_Clontrol.m_EnterDailyBut.SetActive(true);
    }

    /// <summary>
    /// 下一個怪物
    /// </summary>
    /// <param name="i_type">TYPE</param>
    /// <returns></returns>
    IEnumerator NextBakemono(int i_type)
    {
        // Pets killed during the boss fight before this spawn are shown in the death panel. Its
        // count includes the boss name that BossTime puts at the head of the list.
        if (m_isDeathPet)
        {
            MasterAudio.PlaySoundAndForget("ShowPetDeathUI");
            m_Clontrol.m_PetDeathPanel.OpenUI(m_PetDeathList.Count, m_PetDeathList);
        }
        m_isDeathPet = false;
        // Same daily-button rule as in StartGame, rechecked before each spawn.
        if (DailyBossTask.Daily[0].achieved || m_Daily == 1 || PXSave.instance.DailyBoss == 5)
        {
            m_Clontrol.m_DailyBossBtn.SetActive(false);
        }
        else
        {
            if (PXSave.instance.DailyBoss % m_DailyBoss.Length == 0)
            {
                m_Clontrol.m_DailyBossBtn.GetComponent<UISprite>().spriteName = "dayboss90x90";
            }
            else if (PXSave.instance.DailyBoss % m_DailyBoss.Length == 1)
            {
                m_Clontrol.m_DailyBossBtn.GetComponent<UISprite>().spriteName = "dayboss290x90";
            }
            else
            {
                m_Clontrol.m_DailyBossBtn.GetComponent<UISprite>().spriteName = "dayboss390x90";
            }
            m_Clontrol.m_DailyBossBtn.SetActive(true);
        }

        // The pause before spawning reads m_isType. Only a boss on a displayed level that is a
        // multiple of 5 gets the warning sound, the boss banner and a 1 s pause; every other spawn
        // waits 0.1 s.
        if (m_isType != 2)
        {
            yield return new WaitForSeconds(0.1f);
        }
        else if (m_isType == 2 && ((int)PXSave.instance.NowLevel + 1) % 5 != 0)
        {
            yield return new WaitForSeconds(0.1f);
        }
        else if (m_isType == 2 && ((int)PXSave.instance.NowLevel + 1) % 5 == 0)
        {
            MasterAudio.PlaySoundAndForget("Warning");
            m_LevelSceneBG.m_BossShow.Setup(m_LevelSceneBG.m_BossShow.transform.position);
            yield return new WaitForSeconds(1f);
        }

        // Choice of monster: a retried boss comes first. Otherwise, on non-boss spawns above
        // NowLevel 10, the money monster appears when Random.Range(1, 101) <= 2 * (1 + m_MoneyShow
        // / 100): a 2% base, and 4% with a bonus of 100. Otherwise the level set picks at random.
        if (m_isReturnBoss)
        {
            m_NowBakemono = m_NotKillBoss;        //Return

        }
        else if (UnityEngine.Random.Range(1, 100 + 1) <= m_MoneyBossShow * (1 + ArtifactForm.instance.m_MoneyShow / 100) && i_type != 2 && (int)PXSave.instance.NowLevel > 10)
        {
            // Switching to type 1 here changes the money formula below and which kill counter is
            // raised in BakemonoisDeath.
            m_isType = 1;
            m_NowBakemono = m_MoneyBoss;        //財寶怪怪Random
        }
        else
        {
            m_NowBakemono = m_LevelBakemono.SetBakemono();        //Random
        }
        m_Clontrol.m_BakemonoName.text = TextLocalization.Language.text(m_NowBakemono.name);   //怪名更換
        // With L = NowLevel + 1, HP is 18.5 * 1.57^min(L, 156) * 1.17^max(0, L - 156), so growth
        // slows from 57% to 17% per level after L 156. L = 10 gives 18.5 * 90.99 ≈ 1683.
        m_BossHP = 18.5f * System.Math.Pow(1.57, System.Math.Min((int)PXSave.instance.NowLevel + 1, 156)) * System.Math.Pow(1.17, System.Math.Max(0, (int)PXSave.instance.NowLevel + 1 - 156));
        if (i_type == 2)
        {
            // Boss HP multiplier by the last digit of L: 1 or 6 gives x2, 2 or 7 gives x4, 3 or 8
            // gives x6, 4 or 9 gives x7, 5 or 0 gives x10, each reduced by the artifact
            // m_BossHP_SD percent. L = 10 with no reduction gives 1683 * 10 ≈ 16833.
            switch (((int)PXSave.instance.NowLevel + 1) % 10)
            {
                case (0):
                    m_BossHP = m_BossHP * 10 * (1 - ArtifactForm.instance.m_BossHP_SD / 100);
                    break;
                case (1):
                    m_BossHP = m_BossHP * 2 * (1 - ArtifactForm.instance.m_BossHP_SD / 100);
                    break;
                case (2):
                    m_BossHP = m_BossHP * 4 * (1 - ArtifactForm.instance.m_BossHP_SD / 100);
                    break;
                case (3):
                    m_BossHP = m_BossHP * 6 * (1 - ArtifactForm.instance.m_BossHP_SD / 100);
                    break;
                case (4):
                    m_BossHP = m_BossHP * 7 * (1 - ArtifactForm.instance.m_BossHP_SD / 100);
                    break;
                case (5):
                    m_BossHP = m_BossHP * 10 * (1 - ArtifactForm.instance.m_BossHP_SD / 100);
                    break;
                case (6):
                    m_BossHP = m_BossHP * 2 * (1 - ArtifactForm.instance.m_BossHP_SD / 100);
                    break;
                case (7):
                    m_BossHP = m_BossHP * 4 * (1 - ArtifactForm.instance.m_BossHP_SD / 100);
                    break;
                case (8):
                    m_BossHP = m_BossHP * 6 * (1 - ArtifactForm.instance.m_BossHP_SD / 100);
                    break;
                case (9):
                    m_BossHP = m_BossHP * 7 * (1 - ArtifactForm.instance.m_BossHP_SD / 100);
                    break;
            }
        }
        // The unscaled HP is kept for the HP bar and the coin base.
        m_AllBossHP = m_BossHP;
        // Coin is ceil(HP * (0.02 + 0.00045 * min(L, 150))) times the sum of the percentage
        // bonuses for this type. For a normal monster at L = 10 with no bonuses, ceil(1683 *
        // 0.0245) = ceil(41.2) = 42. The money monster always gets x10, and normal monsters get
        // x10 on an artifact roll.
        switch (m_isType)
        {
            case (0):
                // Integer division maps the roll 10..10000 onto 0..100, which is compared with the
                // artifact percentage; with 5, any roll up to 599 passes.
                if (UnityEngine.Random.Range(10, 10000 + 1) / 100 <= ArtifactForm.instance.m_AF10Coin_Ordinary)
                {
                    m_BossMoney = System.Math.Ceiling(m_AllBossHP * 10 * (0.02 + 0.00045 * System.Math.Min((int)PXSave.instance.NowLevel + 1, 150))) * (1 + (ArtifactForm.instance.m_AFAddCoin_Off + ArtifactForm.instance.m_AFAddCoin_On + ArtifactForm.instance.m_AFAddCoin_Ordinary) / 100);
                }
                else
                {
                    m_BossMoney = System.Math.Ceiling(m_AllBossHP * (0.02 + 0.00045 * System.Math.Min((int)PXSave.instance.NowLevel + 1, 150))) * (1 + (ArtifactForm.instance.m_AFAddCoin_Off + ArtifactForm.instance.m_AFAddCoin_On + ArtifactForm.instance.m_AFAddCoin_Ordinary + EquipmentFrom.GetAddCoin()) / 100);
                }
                break;
            case (1):
                m_BossMoney = System.Math.Ceiling(m_AllBossHP * 10 * (0.02 + 0.00045 * System.Math.Min((int)PXSave.instance.NowLevel + 1, 150))) * (1 + (ArtifactForm.instance.m_AFAddCoin_Off + ArtifactForm.instance.m_AFAddCoin_On + ArtifactForm.instance.m_AFAddCoin_Money + PetForm.instance.GetPetSkillMoneyCoin() + EquipmentFrom.GetAddCoin() + EquipmentFrom.GetMoneyCoin()) / 100);
                break;
            case (2):
                m_BossMoney = System.Math.Ceiling(m_AllBossHP * (0.02 + 0.00045 * System.Math.Min((int)PXSave.instance.NowLevel + 1, 150))) * (1 + (ArtifactForm.instance.m_AFAddCoin_Off + ArtifactForm.instance.m_AFAddCoin_On + ArtifactForm.instance.m_AFAddCoin_Boss + EquipmentFrom.GetAddCoin()) / 100);
                break;
        }
        // Every coin value is finally scaled by the result of OtherSkillForm.GetSkillUtility(0).
        m_BossMoney = m_BossMoney * OtherSkillForm.GetSkillUtility(0);
        m_NowBakemono.SetData(i_type, m_BossHP, m_BossMoney);
        m_Clontrol.m_BakemonoHP.text = ACValue.instance.SetString(m_BossHP) + " HP";
        m_Clontrol.m_BakemonoHPBar.fillAmount = 1;

        // The monster appears at the birth point. Each fixed step moves it 25% of the way toward
        // m_FixedPos, with x limited to at most the fixed x and y to at least the fixed y so it
        // never overshoots. The loop ends within one unit of the fixed height; y starts at 900
        // only so the loop is entered.
        m_NowBakemono.transform.position = new Vector3(m_BossBirthPos.transform.position.x, m_BossBirthPos.transform.position.y, 0);
        m_NowBakemono.Open();
        float x = 0;
        float y = 900;
        yield return new WaitForSeconds(0.1f);
        while (y > m_NowBakemono.m_FixedPos.y + 1)
        {
            x = Mathf.Min(m_NowBakemono.transform.localPosition.x, m_NowBakemono.m_FixedPos.x);
            y = Mathf.Max(m_NowBakemono.transform.localPosition.y, m_NowBakemono.m_FixedPos.y);
            m_NowBakemono.transform.localPosition = Vector3.Lerp(new Vector3(x, y), m_NowBakemono.m_FixedPos, 0.25f);
            yield return new WaitForFixedUpdate();
        }

        // Boss spawn: plays the sound, sets the timer as in EnterDailyBoss, labels the button
        // "Exit" and starts the attack/timeout loop. A normal spawn offers "Boss" only while a
        // boss is pending.
        if (i_type == 2)
        {
            MasterAudio.PlaySoundAndForget("BossShow");
            m_isPlayBoss = true;
            m_Clontrol.m_BossBut.SetActive(true);
            m_Clontrol.m_BossButtxt.text = "Exit";
            m_BossTimeCount = m_BossTim * (1 + ArtifactForm.instance.m_BossTime_AD / 100);
            m_Clontrol.m_BossTimeTxtObj.SetActive(true);
            m_Clontrol.m_BossTimeBar.fillAmount = 1;

            m_BossAttackCount = 0;
            StartCoroutine(BossTime());
        }
        else
        {
            if (m_KillBoss)
            {
                m_Clontrol.m_BossBut.SetActive(true);
                m_Clontrol.m_BossButtxt.text = "Boss";
            }
        }
        // Touch opens once the monster is placed; m_FastLevel is cleared so the check below can
        // tell whether another kill happens within 0.2 s.
        m_TouchPanel.SetActive(true);
        m_FastLevel = false;
        m_Clontrol.m_EnterDailyBut.SetActive(true);

        yield return new WaitForSeconds(0.2f);
        // Only when nothing was killed in that 0.2 s does the scroll stop and the hero effects
        // close.
        if (!m_FastLevel)
        {
            if (HeroForm.m_1xx != null)
            {
                HeroForm.m_1xx.SetClose();
            }
            if (HeroForm.m_3xx != null)
            {
                HeroForm.m_3xx.SetClose();
            }
            m_LevelSceneBG.SetSpeed(0, 0.2f);
        }
    }

    /// <summary>
    /// 震動
    /// </summary>
    /// <returns></returns>
    public IEnumerator Wobble ()
    {
        // Shake setting 0 turns the effect off; 1 uses a range of plus or minus 5, any other value
        // plus or minus 15.
        if (SystemSettings.SettingData.instance.shake == 0)
        {
            yield return null;
            yield break;
        }

        // Every frame for about 0.35 s each wobble panel gets a random x offset (the int
        // Random.Range excludes the upper bound, so -5..4 for the small setting); the panels are
        // then put back at zero.
        var timecount = 0.0F;
        // Wobble
        int area = SystemSettings.SettingData.instance.shake == 1 ? 5 : 15;
        while (timecount <= 0.35f)
        {
            for (int i = 0; i < m_WobblePanel.Length; i++)
            {
                m_WobblePanel[i].transform.localPosition = new Vector3(UnityEngine.Random.Range(0 - area, area), 0);
            }
            timecount += Time.deltaTime;
            yield return new WaitForSeconds(Time.deltaTime);
        }
        // Reset Position
        for (int i = 0; i < m_WobblePanel.Length; i++)
        {
            m_WobblePanel[i].transform.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// 怪物血量
    /// </summary>
    /// <param name="i_BossHP">怪物血量</param>
    public void BakemonoisDeath(double i_BossHP)
    {
        // Called after every hit with the monster's HP. The flag drops a nested call made while
        // the death branch is still running.
        if (BakemonoisDeathRepeat)
        {
            return;
        }
        BakemonoisDeathRepeat = true;
        // The HP is floored first, so 0.7 HP left already counts as dead.
        if (System.Math.Floor(i_BossHP) <= 0)
        {
            MasterAudio.PlaySoundAndForget("KillBakemono");
            m_isPlayBoss = false;
            m_isKillPet = false;
            m_Clontrol.m_BossTimeBar.fillAmount = 1;
            StopCoroutine(BossTime());

            // Coin pieces: below 15 total coins, one piece per coin (7 coins give 7 pieces);
            // otherwise 9 + 2 * (type + 1), giving 11 for type 0, 13 for the money monster and 15
            // for a boss.
            int GiveCoinCount = m_BossMoney < 15 ? (int)m_BossMoney : (9 + 2 * (m_isType + 1));

            // Daily kills spray no coins and no artifact.
            if (!m_DailyBossScene)
            {
                SprayCGValue.insinstance.SetCoin(GiveCoinCount, m_BossMoney, m_NowBakemono.gameObject);
                // Artifact drop from a level boss at NowLevel 79, 89, 99 and every ten after
                // (displayed levels 80, 90, 100...).
                if ((int)PXSave.instance.NowLevel >= 79 && ((int)PXSave.instance.NowLevel - 79) % 10 == 0 && m_NowBakemono.m_isBoss)
                {
                    SprayCGValue.insinstance.SetAF(1, 1, m_NowBakemono.gameObject);
                }
            }

            // Kill counters only rise when the type and the monster's own flag agree; the money
            // monster also counts as a normal kill.
            if (m_isType == 0 && !m_NowBakemono.m_isMoneybakemono)
            {
                PXSave.instance.KillBakemonoCount = (float)PXSave.instance.KillBakemonoCount + 1;
                PXSave.instance.Daily_KillBakemonoCount = (float)PXSave.instance.Daily_KillBakemonoCount + 1;
            }
            else if (m_isType == 1 && m_NowBakemono.m_isMoneybakemono)
            {
                PXSave.instance.KillMoneyBakemonoCount = (float)PXSave.instance.KillMoneyBakemonoCount + 1;
                PXSave.instance.Daily_KillMoneyBakemonoCount = (float)PXSave.instance.Daily_KillMoneyBakemonoCount + 1;
                PXSave.instance.KillBakemonoCount = (float)PXSave.instance.KillBakemonoCount + 1;
                PXSave.instance.Daily_KillBakemonoCount = (float)PXSave.instance.Daily_KillBakemonoCount + 1;
            }
            else if (m_isType == 2 && m_NowBakemono.m_isBoss)
            {
                PXSave.instance.KillBossCount = (float)PXSave.instance.KillBossCount + 1;
                PXSave.instance.Daily_KillBossCount = (float)PXSave.instance.Daily_KillBossCount + 1;
            }

            // Daily kill: the count and m_Daily are raised, m_DailyBossUpdate makes the next
            // report add KillDayBoss, and BeforeReportBattle sends it at once before the exit
            // starts.
            if (m_DailyBossScene)
            {
                m_DailyBossScene = false;
                m_TouchPanel.SetActive(false);
                m_Clontrol.m_ExitDailyBut.SetActive(false);

                PXSave.instance.DailyBoss = (float)PXSave.instance.DailyBoss + 1;
                m_Daily++;
                m_DailyBossUpdate = 1;
                BeforeReportBattle();

                if (m_LevelPoint == m_LevelPointMax)
                {
                    m_isType = 2;
                }
                else
                {
                    m_isType = 0;
                }
                int i_level = (int)PXSave.instance.NowLevel + 1;
                int i_AZscenes = (int)PXSave.instance.NowLevel % 5;
                int i_zScenes = (int)PXSave.instance.NowLevel / 5 % m_LevelSceneBG.m_BGList.Length;
                StartCoroutine(ExitDailyBoss(i_zScenes));
            }
            else
            {
                // Field kill: m_FastLevel keeps a NextBakemono still finishing from stopping the
                // scroll. Hero effects open unless the equipment stock UI is showing. A pending
                // unbeaten boss sends the flow to OverBoss instead of advancing the level.
                m_FastLevel = true;
                if (!m_Clontrol.m_EquipmentField.m_EmStockUI.gameObject.activeInHierarchy)
                {
                    if (HeroForm.m_1xx != null)
                    {
                        HeroForm.m_1xx.SetOpen(m_NowCharacter.transform.position);
                    }
                    if (HeroForm.m_3xx != null)
                    {
                        HeroForm.m_3xx.SetOpen(m_NowCharacter.transform.position);
                    }
                }
                
                m_isReturnBoss = false;
                if (m_KillBoss)
                {
                    OverBoss();
                }
                else
                {
                    OnNextLevel();
                }
            }
            m_Clontrol.m_EnterDailyBut.SetActive(false);
            // m_NowBakemono still points at the killed monster here, because NextBakemono yields
            // before it reassigns it.
            m_NowBakemono.Death();

            m_NowBakemono.m_HP = 0;
            m_BossHP = m_NowBakemono.m_HP;
            // Saved after every kill.
            PXSave.save(false);
        }
        // Runs on every hit: the label never shows negative HP, and the bar is current HP over
        // m_AllBossHP.
        m_Clontrol.m_BakemonoHP.text = ACValue.instance.SetString(System.Math.Max(m_NowBakemono.m_HP, 0)) + " HP";
        m_Clontrol.m_BakemonoHPBar.fillAmount = (float)(m_NowBakemono.m_HP / m_AllBossHP);
        BakemonoisDeathRepeat = false;
    }

    /// <summary>
    /// BOSS怪時間計算
    /// </summary>
    /// <returns></returns>
    private IEnumerator BossTime()
    {

        if (!m_DailyBossScene)
        {
            // Attack times by the last digit of the displayed level. Digits 0 and 5 allow attacks
            // at 5, 10, 15, 20 and 25 s elapsed. Digits 4 and 9 start at 10 s, 3 and 8 at 15 s, 2
            // and 7 at 20 s. Digits 1 and 6 have no attacks.
            switch (((int)PXSave.instance.NowLevel + 1) % 10)
            {
                case (0):
                    m_BossDelay = new float[6] { 5f, 10f, 15f, 20f, 25f, 99f };
                    m_isBossAttac = true;
                    break;
                case (1):
                    m_isBossAttac = false;
                    break;
                case (2):
                    m_BossDelay = new float[3] { 20f, 25f, 99f };
                    m_isBossAttac = true;
                    break;
                case (3):
                    m_BossDelay = new float[4] { 15f, 20f, 25f, 99f };
                    m_isBossAttac = true;
                    break;
                case (4):
                    m_BossDelay = new float[5] { 10f, 15f, 20f, 25f, 99f };
                    m_isBossAttac = true;
                    break;
                case (5):
                    m_BossDelay = new float[6] { 5f, 10f, 15f, 20f, 25f, 99f };
                    m_isBossAttac = true;
                    break;
                case (6):
                    m_isBossAttac = false;
                    break;
                case (7):
                    m_BossDelay = new float[3] { 20f, 25f, 99f };
                    m_isBossAttac = true;
                    break;
                case (8):
                    m_BossDelay = new float[4] { 15f, 20f, 25f, 99f };
                    m_isBossAttac = true;
                    break;
                case (9):
                    m_BossDelay = new float[5] { 10f, 15f, 20f, 25f, 99f };
                    m_isBossAttac = true;
                    break;
            }
        }
        else
        {
            // Daily bosses never attack pets.
            m_isBossAttac = false;
        }

        // Each fight starts with a 5% attack chance, raised by 5 after every scheduled attack
        // whether or not it hits.
        m_NowBakemono.m_BossAttackProbability = 5f;
        // The list starts with the boss name; KillPet adds the index of each pet killed, and
        // NextBakemono passes the whole list to the death panel.
        if (m_PetDeathList == null)
        {
            m_PetDeathList = new System.Collections.ArrayList();
        }
        else
        {
            m_PetDeathList.Clear();
        }
        m_PetDeathList.Add(m_NowBakemono.name);
        m_Clontrol.m_BossTimeTxt.SetActive(true);
        // Ticks every 0.1 s plus frame time until m_isPlayBoss is cleared by a kill, an exit or
        // the timeout below.
        while (m_isPlayBoss)
        {
            m_BossTimeCount -= 0.1f;
            m_Clontrol.m_BossTimeTxt.text = m_BossTimeCount.ToString("#0.0");
            m_Clontrol.m_BossTimeBar.fillAmount = m_BossTimeCount / m_BossTim;

            // Attacks stop while the pet-protection purchase is active, i.e. until server time
            // passes m_CashSkillPetNotDeathOverTime.
            if (m_isBossAttac && ZallaDexLogin.GameServer.ServerTime > m_CashSkillPetNotDeathOverTime)
            {
                #region BOSS攻擊
                // Fires when elapsed time (limit minus count) rounded to one decimal equals the
                // next scheduled mark, then moves to the next mark.
                if (System.Math.Round(m_BossTim - m_BossTimeCount, 1) == m_BossDelay[m_BossAttackCount])
                {
                    m_BossAttackCount++;
                    int i_Atk = UnityEngine.Random.Range(0, 100);
                    // The hit chance is the current probability reduced by the artifact
                    // m_PetDeathPossibility percent; with no reduction, the first attack hits 5%
                    // of the time and the second 10%. A pet must also be owned and at least one
                    // pet must be in a state other than 0 or 3, which KillPet relies on to find a
                    // target.
                    if (i_Atk < (m_NowBakemono.m_BossAttackProbability * (1 - ArtifactForm.instance.m_PetDeathPossibility / 100)) && m_PetCount > 0)
                    {
                        m_isKillPet = true;
                        int i_livePetCount = 0;
                        for (int i_petIndex = 0; i_petIndex < m_Pet.Length; i_petIndex++)
                        {
                            if (PetForm.instance.GetPetState(i_petIndex) != 3 && PetForm.instance.GetPetState(i_petIndex) != 0) //Close時無法Kill

                            {
                                i_livePetCount++;
                            }
                        }
                        if (i_livePetCount > 0)
                        {
                            StartCoroutine(KillPet());
                        }
                    }
                    m_NowBakemono.m_BossAttackProbability += 5;
                }
                #endregion
            }

            if (m_BossTimeCount <= 0)
            {
                // Time out: the loop ends, touch and the button are blocked, and "timeover" is
                // shown before the flow branches.
                m_isPlayBoss = false;
                // An exit tapped during the time-over message below has already left the daily
                // boss; then neither branch runs.
                bool i_Daily = m_DailyBossScene;
                m_TouchPanel.SetActive(false);
                m_Clontrol.m_BossBut.SetActive(false);
                m_Clontrol.m_BossTimeBar.fillAmount = 1;

                #region 監測BOSS
                m_LevelSceneBG.m_LevelMassageTxt.text = "[FF0000]" + TextLocalization.Language.text("timeover") + "[-]";
                // 漸現
                float i_a = Mathf.Min(m_LevelSceneBG.m_LevelMassageFrom.color.a + Time.deltaTime, 1);
                // The message fades in before the branch and fades out after it.
                while (i_a != 1)
                {
                    i_a = Mathf.Min(m_LevelSceneBG.m_LevelMassageFrom.color.a + Time.deltaTime, 1);
                    m_LevelSceneBG.m_LevelMassageFrom.color = new Color(i_a, i_a, i_a, i_a);
                    yield return new WaitForFixedUpdate();
                }
                #endregion

                if (m_DailyBossScene)
                {
                    #region 日常時間到離開
                    // A daily timeout leaves like the Exit button does, without raising the daily
                    // count.
                    m_DailyBossScene = false;
                    m_Clontrol.m_ExitDailyBut.SetActive(false);
                    if (m_LevelPoint == m_LevelPointMax)
                    {
                        m_isType = 2;
                    }
                    else
                    {
                        m_isType = 0;
                    }
                    int i_level = (int)PXSave.instance.NowLevel + 1;
                    int i_AZscenes = (int)PXSave.instance.NowLevel % 5;
                    int i_zScenes = (int)PXSave.instance.NowLevel / 5 % m_LevelSceneBG.m_BGList.Length;
                    StartCoroutine(ExitDailyBoss(i_zScenes));
                    #endregion
                }
                else if (!i_Daily)
                {
                    #region 野外時間到前進
                    // Field timeout: the boss is remembered for a retry and OverBoss drops the
                    // point one below the maximum.
                    m_NotKillBoss = m_NowBakemono;
                    OverBoss();
                    #endregion
                }

                #region 監測BOSS
                // 漸消
                while (i_a != 0)
                {
                    // Message fade-out, clamped to 0.
                    i_a = Mathf.Max(m_LevelSceneBG.m_LevelMassageFrom.color.a - Time.deltaTime, 0);
                    m_LevelSceneBG.m_LevelMassageFrom.color = new Color(i_a, i_a, i_a, i_a);
                    yield return new WaitForFixedUpdate();
                }
                #endregion
                break;
            }
            yield return new WaitForSeconds(0.1f);
        }
        // The timer UI is hidden on every way out of the loop.
        m_Clontrol.m_BossTimeTxtObj.SetActive(false);
        m_Clontrol.m_BossTimeTxt.SetActive(false);
    }

    /// <summary>
    /// 小天使死亡
    /// </summary>
    /// <returns></returns>
    private IEnumerator KillPet()
    {
        // Picks a random pet until one is in neither state 3 (dead) nor state 0; BossTime starts
        // this only after counting at least one such pet.
        float i_a = 0;
        int i_height = 256;
        m_petnumber = UnityEngine.Random.Range(0, m_Pet.Length);
        while (PetForm.instance.GetPetState(m_petnumber) == 3 || PetForm.instance.GetPetState(m_petnumber) == 0)
        {
            m_petnumber = UnityEngine.Random.Range(0, m_Pet.Length);
        }
        m_LevelSceneBG.m_Warning.transform.position = new Vector3(m_Pet[m_petnumber].transform.position.x, m_LevelSceneBG.m_Warning.transform.position.y, m_LevelSceneBG.m_Warning.transform.position.z);
        m_LevelSceneBG.m_Warning.SetActive(true);
        // Five blinks 0.1 s apart: alpha alternates 1, 0, 1, 0, 1 and the warning line grows by
        // 189 per blink, from 256 to 1201.
        for (int i = 0; i < 5; i++)
        {
            i_a = Mathf.Abs(i_a - 1);
            i_height = i_height + 189;
            m_LevelSceneBG.m_Warning.GetComponent<UISprite>().color = new Color(1, 1, 1, i_a);
            m_LevelSceneBG.m_WarningLine.height = i_height;
            yield return new WaitForSeconds(0.1f);
        }
        m_LevelSceneBG.m_Warning.SetActive(false);
        GFX _BossSkillHit = ObjectPool.instance.GetObj<GFX>("BossSkillHIT");
        // The kill still needs m_isKillPet, which an exit or kill during the warning clears, and
        // the target must not have died meanwhile.
        if (m_isKillPet && PetForm.instance.GetPetState(m_petnumber) != 3)
        {
            GFXS _BossSkill = ObjectPool.instance.GetObj<GFXS>("BossSkill");
            if (_BossSkill != null)
            {
                _BossSkill.SetOpen(new Vector3(m_Pet[m_petnumber].transform.position.x, 1, 0));
            }
            // The strike effect falls 0.05 units per fixed step until it is within 0.1 of the
            // pet's height, then the hit effect plays where it stopped.
            float GfxY = Mathf.Max(_BossSkill.transform.position.y, m_Pet[m_petnumber].transform.position.y);
            while (GfxY > m_Pet[m_petnumber].transform.position.y + 0.1f)
            {
                GfxY = Mathf.Max(_BossSkill.transform.position.y, m_Pet[m_petnumber].transform.position.y);
                _BossSkill.transform.position = new Vector3(_BossSkill.transform.position.x, GfxY - 0.05f, _BossSkill.transform.position.z);
                yield return new WaitForFixedUpdate();
            }
            _BossSkillHit.Setup(_BossSkill.transform.position);
            _BossSkill.SetClose();
            MasterAudio.PlaySoundAndForget("PetDeath");
            m_Pet[m_petnumber].DeathPet();
            PXSave.instance.AllPetDeathCount = (float)PXSave.instance.AllPetDeathCount + 1;
            m_isDeathPet = true;
            m_PetDeathList.Add(m_petnumber);
            // Revival delay is (index + 1) * 900 s, reduced by the artifact m_PetDeathTime
            // percent: pet 0 waits 900 s ("0:15:0"), pet 3 waits 3600 s ("1:0:0").
            double i_all = (m_petnumber + 1) * 900 * (1 - ArtifactForm.instance.m_PetDeathTime / 100);
            int i_hh = (int)i_all / 3600;
            int i_mm = (int)i_all / 60 % 60;
            int i_ss = (int)i_all % 60;
            System.TimeSpan i_RebornpetSec = new System.TimeSpan(0, i_hh, i_mm, i_ss);
            // The reborn time is stored as a string from the local clock, not server time;
            // RebornPet and LoginGame read it back with Convert.ToDateTime.
            PetForm.instance.m_RebornTime[m_petnumber] = System.DateTime.Now.Add(i_RebornpetSec).ToString();
            #region 設定狀態
            // State 3 marks the pet as dead. Counting, targeting and revival all test for it.
            PetForm.instance.m_State[m_petnumber] = 3;
            #endregion
            m_Clontrol.m_SummonPetField.m_Item[m_petnumber].SetItem(PetForm.instance.GetLv(m_petnumber), PetForm.instance.GetPetState(m_petnumber), PXSave.instance.coin, PetForm.instance.GetEvolution(m_petnumber));
            m_Clontrol.m_SummonPetField.m_Item[m_petnumber].m_BtnText.text = i_hh + ":" + i_mm + ":" + i_ss;
            // Starts another revival loop, which watches every pet in state 3.
            StartCoroutine(RebornPet());
        }
    }

    /// <summary>
    /// 小天使復活
    /// </summary>
    /// <returns></returns>
    private IEnumerator RebornPet()
    {
        // Once per second, updates the countdown of every dead pet. A pet whose remaining time has
        // no positive hours, minutes or seconds (an expired span is all negative) gets its state
        // from the item's learned skills and comes back. The yield after each dead pet spreads the
        // work over frames.
        while (true)
        {
            int i_sleep = 0;
            for (int i = 0; i < m_Pet.Length; i++)
            {
                if (PetForm.instance.GetPetState(i) == 3)
                {
                    i_sleep++;
                    DateTime _reborntime = Convert.ToDateTime(PetForm.instance.GetRebornTime(i));
                    TimeSpan _all = _reborntime.Subtract(DateTime.Now);
                    int _hh = _all.Hours;
                    int _mm = _all.Minutes;
                    int _ss = _all.Seconds;
                    m_Clontrol.m_SummonPetField.m_Item[i].m_BtnText.text = _hh + ":" + _mm + ":" + _ss;
                    m_Clontrol.m_SummonPetField.m_Item[i].SetItem(PetForm.instance.GetLv(i), PetForm.instance.GetPetState(i), PXSave.instance.coin, PetForm.instance.GetEvolution(i));

                    #region 判斷正常
                    if (_hh <= 0 && _mm <= 0 && _ss <= 0)
                    {
                        #region 設定狀態
                        PetForm.instance.m_State[i] = m_Clontrol.m_SummonPetField.m_Item[i].GetLearningSkills(PetForm.instance.GetLv(i));
                        #endregion
                        m_Clontrol.m_SummonPetField.m_Item[i].SetItem(PetForm.instance.GetLv(i), PetForm.instance.GetPetState(i), PXSave.instance.coin, PetForm.instance.GetEvolution(i));
                        i_sleep--;
                        m_Pet[i].OpenPet(4);
                    }
                    #endregion
                    yield return null;
                }
            }
            // When no dead pets remain, all local notifications are cancelled and the loop ends.
            if (i_sleep == 0)
            {
                SA_Singleton<UM_NotificationController>.Instance.CancelAllLocalNotifications();
                break;
            }
            i_sleep = 0;
            yield return new WaitForSeconds(1);
        }
    }

    /// <summary>
    /// 給予獎勵
    /// </summary>
    /// <returns></returns>
    private IEnumerator FlyRewardShow()
    {
        // After 100..129 s (the int Random.Range excludes 130), one reward is shown, or both at
        // strength 2 while the double-reward period is active by server time. The coroutine then
        // restarts itself and stores the new handle so HeroReincarnGO can stop it.
        if (m_isReward)
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(100, 130));
            if (ZallaDexLogin.GameServer.ServerTime < m_DoubleRewardsOverTime)
            {
                m_DoubleRewards = true;
                m_FlyReward[0].Show(2);
                m_FlyReward[1].Show(2);
            }
            else
            {
                m_DoubleRewards = false;
                m_FlyReward[0].Show(1);
            }
            m_FlyRewardRoutine = StartCoroutine(FlyRewardShow());
        }
    }

    /// <summary>
    /// 上傳存檔
    /// </summary>
    /// <returns></returns>
    private IEnumerator ServerSave()
    {
        // Reports progress every m_saveWaitTime seconds and restarts itself for as long as the
        // object lives; BeforeReportBattle itself skips the upload while reporting is Off.
        yield return new WaitForSeconds(m_saveWaitTime);
        BeforeReportBattle();
        StartCoroutine(ServerSave());
    }

    /// <summary>
    /// 轉生初始設定
    /// </summary>
    /// <param name="i_isRank"></param>
    public void HeroReincarnGO(bool i_isRank)
    {
        // Reincarnation resets level, progress, pets, skills, hero stats and coins, counts the
        // reincarnation, saves, reports with the rank flag from the argument, and then plays the
        // animation that rebuilds the scene.
        m_ReturnRank = i_isRank;
        PXSave.instance.LastTransTime = ZallaDexLogin.GameServer.ServerTime;
        m_Clontrol.m_OfflineCoinBtn.SetActive(false);
        m_Clontrol.m_BossBut.SetActive(false);
        m_KillBoss = false;
        m_isReward = false;
        // The waiting reward is stopped too; the rebirth's end starts a new one.
        StopCoroutine(m_FlyRewardRoutine);
        // The level and point go back to zero, so the animation later loads scene 0 and level 1.
        PXSave.instance.NowLevel = 0;
        m_LevelPoint = 0;
        m_PetCount = 0;
        m_CharacterLV = 1;
        PetForm.ResetPet();
        HeroSkillForm.ResetSkill();
        #region 英雄重置
        HeroForm.instance.m_AttackDamage = 1;
        HeroForm.instance.m_SpendCoin = 5;
        #endregion
        PXSave.instance.ReincarnCount = (float)PXSave.instance.ReincarnCount + 1;
        // The local rank state is written into the cached pstate stat.
        ZallaDexLogin.GameServer.playerStats["pstate"].AsDouble = m_isRank;
        PXSave.instance.coin = 0;

        PXSave.pay(InGameCurrency.coin, 0);
        // Coin is also set to 0 on the server; NowUpdateUI refreshes the panels when that call
        // returns.
        ZallaDexLogin.GameServer.statsQuery(new ZallaDexLogin.StatsQuery(ZallaDexLogin.StatsAction.set, "coin", 0), NowUpdateUI);
        PXSave.save(true);
        // Reported before the animation, while m_ReturnRank still holds the argument.
        BeforeReportBattle();

        // Play Annimation
        StartCoroutine(ReincarnAnimation());
    }

    /// <summary>
    /// 轉生動畫
    /// </summary>
    /// <returns></returns>
    private IEnumerator ReincarnAnimation()
    {
        // Touch and the monster go away first, then the UI bars slide off-screen.
        m_TouchPanel.SetActive(false);
        m_NowBakemono.Close();

        // 上下開啟
        float TopY = Mathf.Min(m_Clontrol.m_TopUI.localPosition.y, 658);
        // The targets 659 and -551 lie one unit past the clamps 658 and -550, so the clamped value
        // reaches its limit and ends the loop; Lerp toward the limit itself would never arrive.
        // The loop stops when either bar arrives.
        float BotY = Mathf.Max(m_Clontrol.m_BotUI.localPosition.y, -550);
        while (TopY < 658 && BotY > -550)
        {
            TopY = Mathf.Min(m_Clontrol.m_TopUI.localPosition.y, 658);
            BotY = Mathf.Max(m_Clontrol.m_BotUI.localPosition.y, -550);
            m_Clontrol.m_TopUI.localPosition = Vector3.Lerp(new Vector3(0, TopY, 0), new Vector3(0, 659, 0), 0.2f);
            m_Clontrol.m_BotUI.localPosition = Vector3.Lerp(new Vector3(0, BotY, 0), new Vector3(0, -551, 0), 0.2f);
            yield return new WaitForFixedUpdate();
        }
        // Cleared after the reincarnation report, so later reports send pstate 0.
        m_ReturnRank = false;

        // 生出光柱特效
        yield return new WaitForSeconds(0.1f);
        // The light-pillar effect is placed at a fixed point and later gives the height the hero
        // rises to.
        GFXS _RE = ObjectPool.instance.GetObj<GFXS>("ReincarnEffect");
        _RE.SetOpen(new Vector3(0, 0.65f, -0.5f));
        yield return new WaitForSeconds(0.5f);

        // 寵物回復
        for (int i = 0; i < m_Pet.Length; i++)
        {
            // Pet list items from index 1 onward are hidden; item 0 stays. Each visible pet is
            // closed with its level-up effect, 0.1 s apart.
            if (i >= 1)
            {
                m_Clontrol.m_SummonPetField.m_Item[i].CloseUI();
            }
            if (!m_Pet[i].gameObject.activeSelf)
            {
                continue;
            }
            m_Pet[i].ClosePet();
            m_Pet[i].PetLevelUP();
            MasterAudio.PlaySoundAndForget("RePetC");
            yield return new WaitForSeconds(0.1f);
        }

        // 英雄回收
        MasterAudio.PlaySoundAndForget("Re");
        // The hero rises 5.5% of the way to the pillar's height per fixed step until within 0.01,
        // then is hidden with every effect object.
        yield return new WaitForSeconds(0.1f);
        float ChY = Mathf.Min(m_NowCharacter.transform.position.y, _RE.transform.position.y);
        if (HeroForm.m_1xx != null)
        {
            HeroForm.m_1xx.SetOpen(m_NowCharacter.transform.position);
        }
        if (HeroForm.m_3xx != null)
        {
            HeroForm.m_3xx.SetOpen(m_NowCharacter.transform.position);
        }
        while (ChY < _RE.transform.position.y - 0.01f)
        {
            ChY = Mathf.Min(m_NowCharacter.transform.position.y, _RE.transform.position.y);
            m_NowCharacter.transform.position = Vector3.Lerp(new Vector3(0, ChY, 0), new Vector3(0, _RE.transform.position.y, 0), 0.055f);
            yield return new WaitForFixedUpdate();
        }
        m_NowCharacter.CloseCharacter();
        if (HeroForm.m_1xx != null)
        {
            HeroForm.m_1xx.SetClose();
        }
        if (HeroForm.m_2xx != null)
        {
            HeroForm.m_2xx.SetClose();
        }
        if (HeroForm.m_3xx != null)
        {
            HeroForm.m_3xx.SetClose();
        }
        if (HeroForm.m_5xx != null)
        {
            HeroForm.m_5xx.SetClose();
        }
        if (HeroForm.m_6xx != null)
        {
            HeroForm.m_6xx.SetClose();
        }
        yield return new WaitForSeconds(0.1f);

        // Background 黑暗化
        float i_a = Mathf.Min(m_LevelSceneBG.m_Reflective.color.a + Time.deltaTime, 1);
        // Darkens the overlay in the same way as LoginGame.
        while (i_a != 1)
        {
            i_a = Mathf.Min(Mathf.Lerp(m_LevelSceneBG.m_Reflective.color.a + Time.deltaTime, 1, 0.1f), 1); // 平滑緩慢
            m_LevelSceneBG.m_Reflective.color = new Color(i_a, i_a, i_a, i_a);
            yield return new WaitForFixedUpdate();
        }

        // 顯示轉生次數
        m_LevelSceneBG.m_LevelMassageTxt.text = "[FF0000]" + TextLocalization.Language.text("cohtap023") + "[-] " + "[AAAAAA]" + PXSave.instance.ReincarnCount + "[-]";
        // The reincarnation count fades in over the dark screen.
        float i_color = Mathf.Min(m_LevelSceneBG.m_LevelMassageFrom.color.a + Time.deltaTime, 1);
        while (i_color != 1)
        {
            i_color = Mathf.Min(m_LevelSceneBG.m_LevelMassageFrom.color.a + Time.deltaTime, 1);
            m_LevelSceneBG.m_LevelMassageFrom.color = new Color(i_color, i_color, i_color, i_color);
            yield return new WaitForFixedUpdate();
        }

        // 回收光柱特效
        _RE.SetClose();

        // 轉生後流程
        if (m_LevelPoint >= m_LevelPointMax)
        {
            // With the point just reset to 0 this normally resumes with normal monsters; the clamp
            // covers a maximum below the point.
            m_isType = 2;
            m_LevelPoint = m_LevelPointMax;
        }
        else
        {
            m_isType = 0;
        }
        int i_level = (int)PXSave.instance.NowLevel + 1;
        int i_zScenes = (int)PXSave.instance.NowLevel / 5 % m_LevelSceneBG.m_BGList.Length;

        // 換關卡
        m_LevelSceneBG.m_Effect.SetActive(true);
        // The scene swap happens under the effect, with a 1 s lead and 0.5 s after.
        yield return new WaitForSeconds(1f);
        ExChangeLevel(i_zScenes);
        yield return new WaitForSeconds(0.5f);

        // Coin is zeroed again, locally and on the server, after the transition.
        PXSave.instance.coin = 0;
        PXSave.pay(InGameCurrency.coin, 0);
        ZallaDexLogin.GameServer.statsQuery(new ZallaDexLogin.StatsQuery(ZallaDexLogin.StatsAction.set, "coin", 0), NowUpdateUI);

        // 換怪物
        m_BakemonoType = UnityEngine.Random.Range(0, 6);
        // A new random monster set for the restored map.
        m_LevelBakemono.BakamonoInit(m_LevelSceneBG.m_NowBGT.m_MapNumber, m_BakemonoType);

        // 設定Label
        if (m_isType != 2)
        {
            // Same label rule as in LoginGame.
            m_Clontrol.m_LevelPointLabel.text = m_LevelPoint + " / " + m_LevelPointMax;
            m_Clontrol.m_LevelLabel.text = ((int)PXSave.instance.NowLevel + 1).ToString();
        }
        else if (m_isType == 2 && (i_level) % 5 != 0)
        {
            m_Clontrol.m_LevelPointLabel.text = "BOSS";
            m_Clontrol.m_LevelLabel.text = "MINI";
        }
        else if (m_isType == 2 && (i_level) % 5 == 0)
        {
            m_Clontrol.m_LevelPointLabel.text = "BOSS";
            m_Clontrol.m_LevelLabel.text = "POWER";
        }

        // 背景轉正常
        m_LevelSceneBG.m_Effect.SetActive(false);
        // The message fades out first, then the dark overlay.
        while (i_color != 0)
        {
            i_color = Mathf.Max(m_LevelSceneBG.m_LevelMassageFrom.color.a - Time.deltaTime, 0);
            m_LevelSceneBG.m_LevelMassageFrom.color = new Color(i_color, i_color, i_color, i_color);
            yield return new WaitForFixedUpdate();
        }
        while (i_a != 0)
        {
            i_a = Mathf.Max(m_LevelSceneBG.m_Reflective.color.a - Time.deltaTime, 0);
            m_LevelSceneBG.m_Reflective.color = new Color(i_a, i_a, i_a, i_a);
            yield return new WaitForFixedUpdate();
        }
        // Daily-boss entry is allowed once the screen is clear.
        m_Clontrol.m_EnterDailyBut.SetActive(true);
        yield return new WaitForSeconds(0.5f);

        // 英雄上場
        m_NowCharacter = m_AllCharacter[m_Character];
        // The hero returns at y = -750 and rises 5% per step, slower than the 20% entrance in
        // LoginGame.
        m_NowCharacter.OpenCharacter();
        if (HeroForm.m_1xx != null)
        {
            HeroForm.m_1xx.SetOpen(m_NowCharacter.transform.position);
        }
        if (HeroForm.m_2xx != null)
        {
            HeroForm.m_2xx.SetOpen(m_NowCharacter.transform.position);
        }
        if (HeroForm.m_3xx != null)
        {
            HeroForm.m_3xx.SetOpen(m_NowCharacter.transform.position);
        }
        if (HeroForm.m_5xx != null)
        {
            HeroForm.m_5xx.SetOpen(m_NowCharacter.transform.position);
        }
        if (HeroForm.m_6xx != null)
        {
            HeroForm.m_6xx.SetOpen(m_NowCharacter.transform.position);
        }
        m_NowCharacter.transform.localPosition = new Vector3(0, -750, 0);
        yield return new WaitForSeconds(0.5f);
        int ChY1 = Mathf.Min((int)m_NowCharacter.transform.localPosition.y, -35);
        while (ChY1 < -35)
        {
            ChY1 = Mathf.Min((int)m_NowCharacter.transform.localPosition.y, -35);
            m_NowCharacter.transform.localPosition = Vector3.Lerp(new Vector3(0, ChY1, 0), new Vector3(0, -35, 0), 0.05f);
            yield return new WaitForFixedUpdate();
        }
        if (HeroForm.m_1xx != null)
        {
            HeroForm.m_1xx.SetClose();
        }
        if (HeroForm.m_3xx != null)
        {
            HeroForm.m_3xx.SetClose();
        }
        #region 使用技能檢查
        for (int i_chSkill = 0; i_chSkill < m_Clontrol.m_HeroSkill.Length; i_chSkill++)
        {
            m_Clontrol.m_HeroSkill[i_chSkill].SetSkill(m_Character);
        }
        #endregion

        // 生怪物
        StartCoroutine(NextBakemono(m_isType));

        // 資料刷新
        UpdateUI(null, null);

        // Same slide-in of the UI bars as in LoginGame, after the monster and UI refresh have
        // started.
        TopY = Mathf.Max((int)m_Clontrol.m_TopUI.localPosition.y, 0);
        BotY = Mathf.Min((int)m_Clontrol.m_BotUI.localPosition.y, 0);
        while (TopY > 0 && BotY < 0)
        {
            TopY = Mathf.Max((int)m_Clontrol.m_TopUI.localPosition.y, 0);
            BotY = Mathf.Min((int)m_Clontrol.m_BotUI.localPosition.y, 0);
            m_Clontrol.m_TopUI.localPosition = Vector3.Lerp(new Vector3(0, TopY, 0), new Vector3(0, 0, 0), 0.2f);
            m_Clontrol.m_BotUI.localPosition = Vector3.Lerp(new Vector3(0, BotY, 0), new Vector3(0, 0, 0), 0.2f);
            yield return new WaitForFixedUpdate();
        }

        // The reward loop restarts here, after HeroReincarnGO turned it off.
        m_isReward = true;
        m_FlyRewardRoutine = StartCoroutine(FlyRewardShow());

        // At 20 reincarnations hero 4 is granted once, only when its feature flag is on; it is
        // saved and reported right away.
        if (PXSave.instance.ReincarnCount >= 20 && !PXSave.instance.Heros[4])
        {
            if (m_ChangeCharacter4)
            {
                PXSave.instance.NowHeros++;
                PXSave.instance.Heros[4] = true;
                PXSave.save(true);
                BeforeReportBattle();
                HeroCharacter.EarnHero(4);
            }
        }
    }

    /// <summary>
    /// 每秒重置DPS
    /// </summary>
    /// <returns></returns>
    private IEnumerator DpsUpdate()
    {
        // Zeroes the tap damage every second, so the DPS label shows pet DPS plus taps in the
        // current second.
        while (true)
        {
            m_Dps = 0;
            yield return new WaitForSeconds(1);
        }
    }

    /// <summary>
    /// 滑鼠點擊
    /// </summary>
    void MouseInput()
    {
        // Mouse version of the tap logic. A press always counts. Holding counts only while the
        // touch purchase is active by server time, at most one hit per 0.03 s.
        if (m_TouchPanel.activeSelf)
        {
            if (Input.GetMouseButtonDown(0))
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                // A tap counts only when the ray (up to 100 units) hits the touch panel or a
                // TonTon collider by name, including its "(Clone)" copy.
                if (Physics.Raycast(ray, out hit, 100))
                {
                    if (hit.collider.name == "Touch_Panel" || hit.collider.name == "TonTon" || hit.collider.name == "TonTon(Clone)")
                    {
                        PXSave.instance.TouchCount = PXSave.instance.TouchCount + 1;
                        PXSave.instance.Daily_TouchCount = PXSave.instance.Daily_TouchCount + 1;
                        // A hit on TonTon adds 0.2 to the crit chance and multiplies the damage by
                        // 4.
                        bool _isTon = hit.collider.name == "TonTon" || hit.collider.name == "TonTon(Clone)";
                        float _TonCrit = _isTon ? 0.2f : 0;
                        float _TonCritMul = _isTon ? 4f : 1;
                        // Crit chance in percent is (m_Crit + TonTon bonus + pet crit) * 100 plus
                        // artifact and equipment crit, capped at 100. The base 0.02 gives 2, so 2
                        // of the 100 rolls from Random.Range(1, 101) crit; a TonTon hit makes it
                        // 22.
                        bool _isCrit = UnityEngine.Random.Range(1, 100 + 1) <= Mathf.Min((m_Crit + _TonCrit + PetForm.instance.GetPetSkillCrit()) * 100 + ArtifactForm.instance.m_Crit + EquipmentFrom.GetCrity(), 100);
                        // Crit damage is m_CritDamage times (1 + percentage bonuses / 100): base
                        // 10, or 20 with 100 in bonuses, and 80 on a TonTon crit after the x4.
                        float _CritMul = _isCrit ? m_CritDamage * (1 + (PetForm.instance.GetPetSkillCritDamage() + ArtifactForm.instance.m_CritDamage + EquipmentFrom.GetCrityDamage()) / 100) : 1;
                        m_NowCharacter.Attack();
                        if (m_TouchCoinSkill)
                        {
                            // With the touch-coin skill, each hit also sprays one coin piece worth
                            // m_TouchCoin percent of the monster's money.
                            SprayCGValue.insinstance.SetCoin(1, m_NowBakemono.m_Money * (m_TouchCoin / 100), m_NowBakemono.gameObject);
                        }
                        m_NowBakemono.Damage(0, HeroForm.instance.GetAllTouchDamage(), _CritMul * _TonCritMul, _isCrit, _isTon);
                        //-------------------------------------------------------------------------------------Crit
                        if (_isCrit)
                        {
                            // Each crit shakes the screen and raises both crit counters.
                            StartCoroutine(Wobble());
                            PXSave.instance.CritCount = PXSave.instance.CritCount + 1;
                            PXSave.instance.Daily_CritCount = PXSave.instance.Daily_CritCount + 1;
                        }
                        //-------------------------------------------------------------------------------------Crit
                        m_Dps += (HeroForm.instance.GetAllTouchDamage() * (_CritMul * _TonCritMul));
                        // The HP is read back after Damage so BakemonoisDeath sees the result of
                        // this hit.
                        m_BossHP = m_NowBakemono.m_HP;
                        BakemonoisDeath(m_BossHP);
                    }
                }
            }
            else if (Input.GetMouseButton(0))
            {
                if (ZallaDexLogin.GameServer.ServerTime < m_CashSkillTouchOverTime)
                {
                    // Hold throttle: every frame adds deltaTime, and a hit fires once the total
                    // reaches 0.03. At 60 fps the frames add about 0.0167 and 0.0333, so every
                    // third frame fires, about 20 hits per second.
                    if (m_TouchTime >= 0.03) { m_TouchTime = 0; }
                    else { m_TouchTime += Time.deltaTime; return; }
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    RaycastHit hit;
                    if (Physics.Raycast(ray, out hit, 100))
                    {
                        if (hit.collider.name == "Touch_Panel" || hit.collider.name == "TonTon" || hit.collider.name == "TonTon(Clone)")
                        {
                            PXSave.instance.TouchCount = PXSave.instance.TouchCount + 1;
                            PXSave.instance.Daily_TouchCount = PXSave.instance.Daily_TouchCount + 1;
                            bool _isTon = hit.collider.name == "TonTon" || hit.collider.name == "TonTon(Clone)";
                            float _TonCrit = _isTon ? 0.2f : 0;
                            float _TonCritMul = _isTon ? 4f : 1;
                            bool _isCrit = UnityEngine.Random.Range(1, 100 + 1) <= Mathf.Min((m_Crit + _TonCrit + PetForm.instance.GetPetSkillCrit()) * 100 + ArtifactForm.instance.m_Crit + EquipmentFrom.GetCrity(), 100);
                            float _CritMul = _isCrit ? m_CritDamage * (1 + (PetForm.instance.GetPetSkillCritDamage() + ArtifactForm.instance.m_CritDamage + EquipmentFrom.GetCrityDamage()) / 100) : 1;
                            m_NowCharacter.Attack();
                            if (m_TouchCoinSkill)
                            {
                                SprayCGValue.insinstance.SetCoin(1, m_NowBakemono.m_Money * (m_TouchCoin / 100), m_NowBakemono.gameObject);
                            }
                            m_NowBakemono.Damage(0, HeroForm.instance.GetAllTouchDamage(), _CritMul * _TonCritMul, _isCrit, _isTon);
                            //-------------------------------------------------------------------------------------Crit
                            if (_isCrit)
                            {
                                StartCoroutine(Wobble());
                                PXSave.instance.CritCount = PXSave.instance.CritCount + 1;
                                PXSave.instance.Daily_CritCount = PXSave.instance.Daily_CritCount + 1;
                                m_Dps += (HeroForm.instance.GetAllTouchDamage() * (_CritMul * _TonCritMul));
                            }
                            else
                            {
                                m_Dps += HeroForm.instance.GetAllTouchDamage();
                            }
                            //-------------------------------------------------------------------------------------Crit
                            m_BossHP = m_NowBakemono.m_HP;
                            // Same death check as a single tap.
                            BakemonoisDeath(m_BossHP);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Touch version of the tap logic, called every frame from Update; only the first touch is
    /// read. Because a tap must hit a named collider, the hidden touch panel (inactive object) is
    /// never hit.
    /// </summary>
    void MobileInput()
    {
        if (Input.touchCount > 0)
        {
            if (Input.touches[0].phase == TouchPhase.Began)
            {
                // Began counts as a tap. Stationary and Moved count as held, using the same
                // throttle and purchase check as the mouse version.
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, 100))
                {
                    if (hit.collider.name == "Touch_Panel" || hit.collider.name == "TonTon" || hit.collider.name == "TonTon(Clone)")
                    {
                        PXSave.instance.TouchCount = PXSave.instance.TouchCount + 1;
                        PXSave.instance.Daily_TouchCount = PXSave.instance.Daily_TouchCount + 1;
                        bool _isTon = hit.collider.name == "TonTon" || hit.collider.name == "TonTon(Clone)";
                        float _TonCrit = _isTon ? 0.2f : 0;
                        float _TonCritMul = _isTon ? 4f : 1;
                        // Same crit roll as MouseInput.
                        bool _isCrit = UnityEngine.Random.Range(1, 100 + 1) <= Mathf.Min((m_Crit + _TonCrit + PetForm.instance.GetPetSkillCrit()) * 100 + ArtifactForm.instance.m_Crit + EquipmentFrom.GetCrity(), 100);
                        float _CritMul = _isCrit ? m_CritDamage * (1 + (PetForm.instance.GetPetSkillCritDamage() + ArtifactForm.instance.m_CritDamage + EquipmentFrom.GetCrityDamage()) / 100) : 1;
                        m_NowCharacter.Attack();
                        if (m_TouchCoinSkill)
                        {
                            SprayCGValue.insinstance.SetCoin(1, m_NowBakemono.m_Money * (m_TouchCoin / 100), m_NowBakemono.gameObject);
                        }
                        m_NowBakemono.Damage(0, HeroForm.instance.GetAllTouchDamage(), _CritMul * _TonCritMul, _isCrit, _isTon);
                        //-------------------------------------------------------------------------------------Crit
                        if (_isCrit)
                        {
                            StartCoroutine(Wobble());
                            PXSave.instance.CritCount = PXSave.instance.CritCount + 1;
                            PXSave.instance.Daily_CritCount = PXSave.instance.Daily_CritCount + 1;
                            // The DPS total adds the crit-scaled damage on a crit and the base
                            // damage otherwise.
                            m_Dps += (HeroForm.instance.GetAllTouchDamage() * (_CritMul * _TonCritMul));
                        }
                        else
                        {
                            m_Dps += HeroForm.instance.GetAllTouchDamage();
                        }
                        //-------------------------------------------------------------------------------------Crit
                        m_BossHP = m_NowBakemono.m_HP;
                        // Each accepted touch ends with the death check.
                        BakemonoisDeath(m_BossHP);
                    }
                }
            }
            else if (Input.touches[0].phase == TouchPhase.Stationary || Input.touches[0].phase == TouchPhase.Moved)
            {
                if (ZallaDexLogin.GameServer.ServerTime < m_CashSkillTouchOverTime)
                {
                    if (m_TouchTime >= 0.03) { m_TouchTime = 0; }
                    else { m_TouchTime += Time.deltaTime; return; }
                    // Held touches use the same 0.03 s throttle.
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    RaycastHit hit;
                    if (Physics.Raycast(ray, out hit, 100))
                    {
                        if (hit.collider.name == "Touch_Panel" || hit.collider.name == "TonTon" || hit.collider.name == "TonTon(Clone)")
                        {
                            PXSave.instance.TouchCount = PXSave.instance.TouchCount + 1;
                            PXSave.instance.Daily_TouchCount = PXSave.instance.Daily_TouchCount + 1;
                            bool _isTon = hit.collider.name == "TonTon" || hit.collider.name == "TonTon(Clone)";
                            float _TonCrit = _isTon ? 0.2f : 0;
                            float _TonCritMul = _isTon ? 4f : 1;
                            bool _isCrit = UnityEngine.Random.Range(1, 100 + 1) <= Mathf.Min((m_Crit + _TonCrit + PetForm.instance.GetPetSkillCrit()) * 100 + ArtifactForm.instance.m_Crit + EquipmentFrom.GetCrity(), 100);
                            float _CritMul = _isCrit ? m_CritDamage * (1 + (PetForm.instance.GetPetSkillCritDamage() + ArtifactForm.instance.m_CritDamage + EquipmentFrom.GetCrityDamage()) / 100) : 1;
                            m_NowCharacter.Attack();
                            if (m_TouchCoinSkill)
                            {
                                SprayCGValue.insinstance.SetCoin(1, m_NowBakemono.m_Money * (m_TouchCoin / 100), m_NowBakemono.gameObject);
                            }
                            // Same damage call as a tap, repeated at the throttled rate.
                            m_NowBakemono.Damage(0, HeroForm.instance.GetAllTouchDamage(), _CritMul * _TonCritMul, _isCrit, _isTon);
                            //-------------------------------------------------------------------------------------Crit

                            if (_isCrit)
                            {
                                StartCoroutine(Wobble());
                                PXSave.instance.CritCount = PXSave.instance.CritCount + 1;
                                PXSave.instance.Daily_CritCount = PXSave.instance.Daily_CritCount + 1;
                                m_Dps += (HeroForm.instance.GetAllTouchDamage() * (_CritMul * _TonCritMul));
                            }
                            else
                            {
                                m_Dps += HeroForm.instance.GetAllTouchDamage();
                            }
                            //-------------------------------------------------------------------------------------Crit
                            m_BossHP = m_NowBakemono.m_HP;
                            // Held hits also end with the death check.
                            BakemonoisDeath(m_BossHP);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// UIUpdate
    /// </summary>
    /// <param name="error"></param>
    /// <param name="message"></param>
    public void UpdateUI(string error, string message)
    {
        // The (error, message) shape lets this be passed as a server callback; both arguments are
        // ignored. The first call queues one UIUpdate after m_WaitTime, and later calls until it
        // runs are dropped.
        if (m_isReturn)
        {
            return;
        }
        StartCoroutine(UIUpdate());
    }

    /// <summary>
    /// Callback-shaped wrapper that refreshes at once; HeroReincarnGO and ReincarnAnimation pass it
    /// to statsQuery.
    /// </summary>
    public void NowUpdateUI(string error, string message)
    {
        UIUpdateNOW();
    }

    /// <summary>
    /// 立即更新UI資料
    /// </summary>
    public void UIUpdateNOW()
    {
        // Refreshes every panel from the current forms and coin, raises the record values, may
        // unlock hero 2, and schedules the debounced save that Update performs.
        PetForm.instance.m_DDMGpasu = 0;

        // Equipment values are refreshed before the skill, pet and hero items below.
        m_Clontrol.m_EquipmentField.SetValue();

        #region 技能設定
        for (int i_chSkill = 0; i_chSkill < m_Clontrol.m_CharacterSkillField.m_HeroSkillItem.Length; i_chSkill++)
        {
            m_Clontrol.m_CharacterSkillField.m_HeroSkillItem[i_chSkill].SetItem(m_Character, (int)m_CharacterLV, HeroSkillForm.instance.GetSkillLv(i_chSkill), PXSave.instance.coin);
        }
        #endregion

        #region 神器設定倍數
        m_Clontrol.m_ArtifactField.m_AFBuyItem.SetSpendLabel();
        #endregion

        #region 課金設定
        for (int i_cash = 0; i_cash < m_Clontrol.m_OtherItemField.m_CashItem.Length; i_cash++)
        {
            m_Clontrol.m_OtherItemField.m_CashItem[i_cash].SetCashItem();
        }
        #endregion

        #region 小天使技能設定
        for (int i_Pt = 0; i_Pt < m_Pet.Length; i_Pt++)
        {
            m_Clontrol.m_SummonPetField.m_Item[i_Pt].SetItem(PetForm.instance.GetLv(i_Pt), PetForm.instance.GetPetState(i_Pt), PXSave.instance.coin, PetForm.instance.GetEvolution(i_Pt));
        }
        #endregion

        #region 英雄設定
        m_Clontrol.m_CharacterSkillField.m_HeroItem.SetItem(m_Character, (int)m_CharacterLV);
        m_Clontrol.m_CharacterSkillField.m_HeroReItem.SetItem((int)m_CharacterLV);
        #endregion

        #region 成就設定
        // Records only ever go up: each keeps the larger of the stored and current value.
        int i_nowLevel = (int)PXSave.instance.NowLevel + 1;
        PXSave.instance.MaxCoin = (PXSave.instance.MaxCoin < PXSave.instance.coin) ? PXSave.instance.coin : PXSave.instance.MaxCoin;
        PXSave.instance.MaxLevel = ((int)PXSave.instance.MaxLevel < i_nowLevel) ? i_nowLevel : PXSave.instance.MaxLevel;

        PXSave.instance.MaxPetDps = ((float)PXSave.instance.MaxPetDps < PetForm.instance.GetAllDPS()) ? PetForm.instance.GetAllDPS() : PXSave.instance.MaxPetDps;
        PXSave.instance.MaxPetLv = ((int)PXSave.instance.MaxPetLv < PetForm.instance.GetAllLv()) ? PetForm.instance.GetAllLv() : PXSave.instance.MaxPetLv;
        PXSave.instance.TcCount = (PXSave.instance.TcCount < PXSave.instance.TransCrystal) ? PXSave.instance.TransCrystal : PXSave.instance.TcCount;

        // Hero 2 is granted once the best crystal count reaches 10000 and its feature flag is on;
        // it is saved and reported right away.
        if (PXSave.instance.TcCount >= 10000 && !PXSave.instance.Heros[2])
        {
            if (m_ChangeCharacter2)
            {
                PXSave.instance.NowHeros++;
                PXSave.instance.Heros[2] = true;
                PXSave.save(true);
                BeforeReportBattle();
                HeroCharacter.EarnHero(2);
            }
        }
        #endregion

        // Saves through the Update debounce, 0.2 s after the last refresh.
        toSave = true;
        saveTimer = 0.2f;
    }

    /// <summary>
    /// UI資料設定
    /// </summary>
    /// <returns></returns>
    private IEnumerator UIUpdate()
    {
        // Delayed twin of UIUpdateNOW. m_isReturn makes UpdateUI drop calls during the wait, and
        // this version saves directly instead of through the debounce.
        m_isReturn = true;
        yield return new WaitForSeconds(m_WaitTime);
        PetForm.instance.m_DDMGpasu = 0;

        m_Clontrol.m_EquipmentField.SetValue();

        #region 技能設定
        for (int i_chSkill = 0; i_chSkill < m_Clontrol.m_CharacterSkillField.m_HeroSkillItem.Length; i_chSkill++)
        {
            m_Clontrol.m_CharacterSkillField.m_HeroSkillItem[i_chSkill].SetItem(m_Character, (int)m_CharacterLV, HeroSkillForm.instance.GetSkillLv(i_chSkill), PXSave.instance.coin);
        }
        #endregion

        #region 神器設定倍數
        m_Clontrol.m_ArtifactField.m_AFBuyItem.SetSpendLabel();
        #endregion

        #region 課金設定
        for (int i_cash = 0; i_cash < m_Clontrol.m_OtherItemField.m_CashItem.Length; i_cash++)
        {
            m_Clontrol.m_OtherItemField.m_CashItem[i_cash].SetCashItem();
        }
        #endregion

        #region 小天使技能設定
        for (int i_Pt = 0; i_Pt < m_Pet.Length; i_Pt++)
        {
            m_Clontrol.m_SummonPetField.m_Item[i_Pt].SetItem(PetForm.instance.GetLv(i_Pt), PetForm.instance.GetPetState(i_Pt), PXSave.instance.coin, PetForm.instance.GetEvolution(i_Pt));
        }
        #endregion

        #region 英雄設定
        m_Clontrol.m_CharacterSkillField.m_HeroItem.SetItem(m_Character, (int)m_CharacterLV);
        m_Clontrol.m_CharacterSkillField.m_HeroReItem.SetItem((int)m_CharacterLV);
        #endregion

        #region 成就設定
        int i_level = (int)PXSave.instance.NowLevel + 1;
        PXSave.instance.MaxCoin = (PXSave.instance.MaxCoin < PXSave.instance.coin) ? PXSave.instance.coin : PXSave.instance.MaxCoin;
        PXSave.instance.MaxLevel = ((int)PXSave.instance.MaxLevel < i_level) ? i_level : PXSave.instance.MaxLevel;

        PXSave.instance.MaxPetDps = ((float)PXSave.instance.MaxPetDps < PetForm.instance.GetAllDPS()) ? PetForm.instance.GetAllDPS() : PXSave.instance.MaxPetDps;
        PXSave.instance.MaxPetLv = ((int)PXSave.instance.MaxPetLv < PetForm.instance.GetAllLv()) ? PetForm.instance.GetAllLv() : PXSave.instance.MaxPetLv;
        PXSave.instance.TcCount = (PXSave.instance.TcCount < PXSave.instance.TransCrystal) ? PXSave.instance.TransCrystal : PXSave.instance.TcCount;

        if (PXSave.instance.TcCount >= 10000 && !PXSave.instance.Heros[2])
        {
            if (m_ChangeCharacter2)
            {
                PXSave.instance.NowHeros++;
                PXSave.instance.Heros[2] = true;
                PXSave.save(true);
                BeforeReportBattle();
                HeroCharacter.EarnHero(2);
            }
        }
        #endregion

        // Saved here, then the next UpdateUI call is allowed again.
        PXSave.save(false);

        m_isReturn = false;
    }

    /// <summary>
    /// 上傳遊戲存檔與資料
    /// </summary>
    public void BeforeReportBattle()
    {
        // Runs even while reporting is Off: the offline-coin timestamp moves to server time and
        // the offline notification is set for 259200 s (72 h).
        PXSave.instance.OfflineCoin = ZallaDexLogin.GameServer.ServerTime;
        OfflineCoinTip(259200);
        m_isRank = ZallaDexLogin.GameServer.playerStats["pstate"].AsInt;
        // With the shop open nothing is sent; the 30 s ServerSave loop reports again later.
        if (m_Battle == BattleReport.Off)
        {
            return;
        }
        // Flat progress fields first, then one block per tracked statistic.
        result = new JSONClass();
        result["baccarat"].AsBool = true;
        result["xp"].AsFloat = 0;
        result["coin"].AsDouble = PXSave.instance.coin;
        result["gem"].AsDouble = PXSave.instance.gem;
        result["NowLevel"].AsInt = (int)PXSave.instance.NowLevel + 1;
        result["HeroCount"].AsInt = (int)PXSave.instance.NowHeros;
        result["Peeling"].AsInt = (int)PXSave.instance.Peeling;
        result["PrestigeCount"].AsDouble = PXSave.instance.ReincarnCount;
        result["TouchCount"].AsDouble = PXSave.instance.TouchCount;
        result["TouchPowCount"].AsDouble = PXSave.instance.CritCount;
        result["AllPetDeathCount"].AsDouble = PXSave.instance.AllPetDeathCount;
        result["AllPetLevel"].AsInt = PetForm.instance.GetAllLv();
        result["dailyKillMonster"].AsDouble = (double)PXSave.instance.Daily_KillBakemonoCount;
        result["dailyKillWing"].AsDouble = (double)PXSave.instance.Daily_TouchRewardCount;
        result["petform"] = " ";
        result["characterform"] = " ";
        // The rank state is sent only during a reincarnation that asked for it; every other report
        // sends 0.
        result["pstate"].AsInt = m_ReturnRank ? m_isRank : 0;
        result["TransCrystal"].AsDouble = PXSave.instance.TransCrystal;
        result["TopTransCrystal"].AsDouble = PXSave.instance.TcCount;
        result["Artifact"].AsInt = ArtifactForm.instance.GetAFHaveCount();
        result["DPS"].AsDouble = PetForm.instance.GetAllDPS();
        result["LastTransTime"] = PXSave.instance.LastTransTime.ToString("yyyy-MM-dd HH:mm:ss");
        result["myLv"].AsInt = (int)m_CharacterLV;

        // Each block repeats one shape: updateSetting, dataValue, dataType "number", an achieve
        // code with dataValueAchieve, and sometimes dailyDone with the daily value. CoinMission
        // and ArtifactMission also set cmp; the daily-boss block sets inc.
        var statData = new JSONClass();

        statData = new JSONClass();
        statData["updateSetting"].AsBool = true;
        statData["dataValue"].AsDouble = PXSave.instance.KillBakemonoCount;
        statData["dataType"] = "number";
        statData["achieve"] = "2";
        statData["dataValueAchieve"].AsDouble = PXSave.instance.KillBakemonoCount;
        statData["dailyDone"] = "1";
        statData["dataValueDaily"].AsDouble = PXSave.instance.Daily_KillBakemonoCount;
        result["TotalKillMonster"] = statData;

        statData = new JSONClass();
        statData["updateSetting"].AsBool = true;
        statData["dataValue"].AsDouble = PXSave.instance.KillBossCount;
        statData["dataType"] = "number";
        statData["achieve"] = "2";
        statData["dataValueAchieve"].AsDouble = PXSave.instance.KillBossCount;
        statData["dailyDone"] = "1";
        statData["dataValueDaily"].AsDouble = PXSave.instance.Daily_KillBossCount;
        result["TotalKillBoss"] = statData;

        statData = new JSONClass();
        statData["updateSetting"].AsBool = true;
        statData["dataValue"].AsDouble = PXSave.instance.KillMoneyBakemonoCount;
        statData["dataType"] = "number";
        statData["achieve"] = "2";
        statData["dataValueAchieve"].AsDouble = PXSave.instance.KillMoneyBakemonoCount;
        statData["dailyDone"] = "1";
        statData["dataValueDaily"].AsDouble = PXSave.instance.Daily_KillMoneyBakemonoCount;
        result["TotalKillWing"] = statData;

        statData = new JSONClass();
        statData["updateSetting"].AsBool = true;
        statData["dataValue"].AsDouble = PXSave.instance.TouchCount;
        statData["dataType"] = "number";
        statData["achieve"] = "2";
        statData["dataValueAchieve"].AsDouble = PXSave.instance.TouchCount;
        statData["dailyDone"] = "1";
        statData["dataValueDaily"].AsDouble = PXSave.instance.Daily_TouchCount;
        result["TouchCountMission"] = statData;

        statData = new JSONClass();
        statData["updateSetting"].AsBool = true;
        statData["dataValue"].AsDouble = PXSave.instance.CritCount;
        statData["dataType"] = "number";
        statData["achieve"] = "2";
        statData["dataValueAchieve"].AsDouble = PXSave.instance.CritCount;
        statData["dailyDone"] = "1";
        statData["dataValueDaily"].AsDouble = PXSave.instance.Daily_CritCount;
        result["TouchPowCountMS"] = statData;

        statData = new JSONClass();
        statData["updateSetting"].AsBool = true;
        statData["dataValue"].AsDouble = PXSave.instance.SkillCount;
        statData["dataType"] = "number";
        statData["achieve"] = "2";
        statData["dataValueAchieve"].AsDouble = PXSave.instance.SkillCount;
        result["TouchSkillNo1"] = statData;

        statData = new JSONClass();
        statData["updateSetting"].AsBool = true;
        statData["dataValue"].AsDouble = PXSave.instance.MaxLevel;
        statData["dataType"] = "number";
        statData["achieve"] = "2";
        statData["dataValueAchieve"].AsDouble = PXSave.instance.MaxLevel;
        result["NowLevelMission"] = statData;

        statData = new JSONClass();
        statData["updateSetting"].AsBool = true;
        statData["dataValue"].AsDouble = PXSave.instance.coin;
        statData["dataType"] = "number";
        statData["achieve"] = "2";
        statData["dataValueAchieve"].AsDouble = PXSave.instance.coin;
        statData["cmp"].AsBool = true;
        result["CoinMission"] = statData;

        statData = new JSONClass();
        statData["updateSetting"].AsBool = true;
        statData["dataValue"].AsDouble = PXSave.instance.TcCount;
        statData["dataType"] = "number";
        statData["achieve"] = "1";
        statData["dataValueAchieve"].AsDouble = PXSave.instance.TcCount;
        result["TransCrystalMission"] = statData;

        statData = new JSONClass();
        statData["updateSetting"].AsBool = true;
        statData["dataValue"].AsDouble = ArtifactForm.instance.GetAFHaveCount();
        statData["dataType"] = "number";
        statData["achieve"] = "2";
        statData["dataValueAchieve"].AsDouble = ArtifactForm.instance.GetAFHaveCount();
        statData["cmp"].AsBool = true;
        result["ArtifactMission"] = statData;

        statData = new JSONClass();
        statData["updateSetting"].AsBool = true;
        statData["dataValue"].AsDouble = PXSave.instance.MaxPetDps;
        statData["dataType"] = "number";
        statData["achieve"] = "2";
        statData["dataValueAchieve"].AsDouble = PXSave.instance.MaxPetDps;
        result["DPSMission"] = statData;

        statData = new JSONClass();
        statData["updateSetting"].AsBool = true;
        statData["dataValue"].AsDouble = PXSave.instance.MaxPetLv;
        statData["dataType"] = "number";
        statData["achieve"] = "2";
        statData["dataValueAchieve"] = PXSave.instance.MaxPetLv.ToString();
        statData["dailyDone"] = "1";
        statData["dataValueDaily"].AsDouble = PXSave.instance.Daily_PetLevel;
        result["AllPetLevelMission"] = statData;

        statData = new JSONClass();
        statData["updateSetting"].AsBool = true;
        statData["dataValue"].AsDouble = PXSave.instance.TouchRewardCount;
        statData["dataType"] = "number";
        statData["achieve"] = "2";
        statData["dataValueAchieve"].AsDouble = PXSave.instance.TouchRewardCount;
        statData["dailyDone"] = "1";
        statData["dataValueDaily"].AsDouble = PXSave.instance.Daily_TouchRewardCount;
        result["TouchSmallEye"] = statData;

        // The daily-boss block is included only after a local daily kill and until the server
        // reports the daily task done.
        if (m_DailyBossUpdate == 1)
        {
            statData = new JSONClass();
            statData["updateSetting"].AsBool = true;
            statData["dataValue"].AsDouble = m_DailyBossUpdate;
            statData["dataType"] = "number";
            statData["achieve"] = "2";
            statData["dataValueAchieve"].AsDouble = m_DailyBossUpdate;
            statData["dailyDone"] = "1";
            statData["dataValueDaily"].AsDouble = m_DailyBossUpdate;
            statData["inc"].AsBool = true;
            result["KillDayBoss"] = statData;
        }

        DeBug("Json:" + result.ToString());

        // OnBattleReport handles the reply.
        ZallaDexLogin.GameServer.reportBattle(result, OnBattleReport);
    }

    /// <summary>
    /// 上傳結果回調
    /// </summary>
    /// <param name="error"></param>
    /// <param name="message"></param>
    void OnBattleReport(string error, JSONClass message)
    {
        // A failed report changes nothing. On success the daily and achievement data are fetched
        // again, the daily reset is checked, and the mail, rank and VIP state are refreshed.
        if (error != null) { return; }

        if (TextLocalization.Language.text("DSTime") != "DSTime")
        {
            int.TryParse(TextLocalization.Language.text("DSTime"), out m_DSTime);
        }

        ZallaDexLogin.GameServer.dailyDoneQuery(OnDailyUpdated);
        ZallaDexLogin.GameServer.achieveQuery(OnTrophyUpdated);
        // Reset hour is 14 plus the DSTime offset: with DSTime 0 the day rolls over at 14:00
        // server time.
        int resetHour = 14 + m_DSTime;

        // A reset needs the server hour at or past the reset hour, plus either more than 23 h
        // since loginTime, or a loginTime hour before the reset hour, or a different day of the
        // month. Logged in at 09:00 and checked at 15:00 the same day resets (9 < 14); logged in
        // at 16:00 and checked at 15:00 the next day resets because the day differs.
        if(int.Parse(ZallaDexLogin.GameServer.ServerTime.ToString("HH")) >= resetHour)
        {
            if (ZallaDexLogin.GameServer.ServerTime.Subtract(ZallaDexLogin.GameServer.loginTime).TotalHours > 23)
            {
                // The reset moves loginTime to now so it runs once per day, opens the check-in
                // panel, zeroes every daily counter and snapshots the level as DBH for daily-boss
                // HP.
                ZallaDexLogin.GameServer.loginTime = ZallaDexLogin.GameServer.ServerTime;
                CheckinTab.firstOpen = true;
                OpenPanelButton.Open(PXHUD.instance.checkinPanel);
                PXSave.instance.Daily_TouchRewardCount = (float)0;
                PXSave.instance.Daily_TouchCount = (float)0;
                PXSave.instance.Daily_PetLevel = (float)0;
                PXSave.instance.Daily_KillMoneyBakemonoCount = (float)0;
                PXSave.instance.Daily_KillBossCount = (float)0;
                PXSave.instance.Daily_KillBakemonoCount = (float)0;
                PXSave.instance.Daily_CritCount = (float)0;
                PXSave.instance.DBH = (int)PXSave.instance.NowLevel;
            }
            else if (((int.Parse(ZallaDexLogin.GameServer.loginTime.ToString("HH"))) < resetHour) || (ZallaDexLogin.GameServer.ServerTime.ToString("dd") != ZallaDexLogin.GameServer.loginTime.ToString("dd")))
            {
                ZallaDexLogin.GameServer.loginTime = ZallaDexLogin.GameServer.ServerTime;
                CheckinTab.firstOpen = true;
                OpenPanelButton.Open(PXHUD.instance.checkinPanel);
                PXSave.instance.Daily_TouchRewardCount = (float)0;
                PXSave.instance.Daily_TouchCount = (float)0;
                PXSave.instance.Daily_PetLevel = (float)0;
                PXSave.instance.Daily_KillMoneyBakemonoCount = (float)0;
                PXSave.instance.Daily_KillBossCount = (float)0;
                PXSave.instance.Daily_KillBakemonoCount = (float)0;
                PXSave.instance.Daily_CritCount = (float)0;
                PXSave.instance.DBH = (int)PXSave.instance.NowLevel;
            }
        }

        NewMail.CheckMail();
        NewAtvice.CheckAtvice();

        m_isRank = ZallaDexLogin.GameServer.playerStats["pstate"].AsInt;
        m_RankisStart = ZallaDexLogin.GameServer.playerStats["pstop"].AsInt;
        // Same rank-button rule as in StartGame, refreshed with the returned stats.
        if (m_RankisStart == 1 && PXSave.instance.ReincarnCount > 0)
        {
            if (m_isRank == 0)
            {
                m_Clontrol.m_RankBtn.GetComponent<UISprite>().spriteName = "DayBattle";
            }
            else
            {
                m_Clontrol.m_RankBtn.GetComponent<UISprite>().spriteName = "DayBattle02";
            }
            m_Clontrol.m_RankBtn.SetActive(true);
        }
        else
        {
            m_Clontrol.m_RankBtn.SetActive(false);
        }

        // The VIP trophy, achieved or collected, sets isVIP to 1. Otherwise a negative value is
        // raised to 0 and a positive one is kept, which still blocks menu ads.
        if (NewAtvice.VIPTrophy[0].achieved || NewAtvice.VIPTrophy[0].collected)
        {
            for (int i = 0; i < m_VipIcon.Length; i++)
            {
                m_VipIcon[i].SetActive(true);
            }
            PXSave.instance.isVIP = 1;
        }
        else
        {
            for (int i = 0; i < m_VipIcon.Length; i++)
            {
                m_VipIcon[i].SetActive(false);
            }
            PXSave.instance.isVIP = Mathf.Max((int)PXSave.instance.isVIP, 0);
        }
    }

    /// <summary>
    /// 任務回調
    /// </summary>
    /// <param name="error"></param>
    /// <param name="message"></param>
    void OnTrophyUpdated(string error, string message)
    {
        // After a trophy query the daily-boss count is taken from the server and the button is
        // refreshed with the same rule as in StartGame.
        if (error != null)
        {
            return;
        }
        PXSave.instance.DailyBoss = ZallaDexLogin.GameServer.Achieve["KillDayBoss"].AsInt;

        if (DailyBossTask.Daily[0].achieved || m_Daily == 1 || PXSave.instance.DailyBoss == 5)
        {
            m_Clontrol.m_DailyBossBtn.SetActive(false);
        }
        else
        {
            if (PXSave.instance.DailyBoss % m_DailyBoss.Length == 0)
            {
                m_Clontrol.m_DailyBossBtn.GetComponent<UISprite>().spriteName = "dayboss90x90";
            }
            else if (PXSave.instance.DailyBoss % m_DailyBoss.Length == 1)
            {
                m_Clontrol.m_DailyBossBtn.GetComponent<UISprite>().spriteName = "dayboss290x90";
            }
            else
            {
                m_Clontrol.m_DailyBossBtn.GetComponent<UISprite>().spriteName = "dayboss390x90";
            }
            m_Clontrol.m_DailyBossBtn.SetActive(true);
        }
    }

    /// <summary>
    /// 任務回調
    /// </summary>
    /// <param name="error"></param>
    /// <param name="message"></param>
    void OnDailyUpdated(string error, string message)
    {
        // Once the server reports the daily task done, the local increment flag is cleared so the
        // next report no longer adds the block.
        if (error != null)
        {
            return;
        }
        m_Daily = ZallaDexLogin.GameServer.DailyDone["KillDayBoss"].AsInt;

        if (m_Daily == 1)
        {
            m_DailyBossUpdate = 0;
        }

        if (DailyBossTask.Daily[0].achieved || m_Daily == 1 || PXSave.instance.DailyBoss == 5)
        {
            m_Clontrol.m_DailyBossBtn.SetActive(false);
        }
        else
        {
            if (PXSave.instance.DailyBoss % m_DailyBoss.Length == 0)
            {
                m_Clontrol.m_DailyBossBtn.GetComponent<UISprite>().spriteName = "dayboss90x90";
            }
            else if (PXSave.instance.DailyBoss % m_DailyBoss.Length == 1)
            {
                m_Clontrol.m_DailyBossBtn.GetComponent<UISprite>().spriteName = "dayboss290x90";
            }
            else
            {
                m_Clontrol.m_DailyBossBtn.GetComponent<UISprite>().spriteName = "dayboss390x90";
            }
            m_Clontrol.m_DailyBossBtn.SetActive(true);
        }
    }

    /// <summary>
    /// 檢查
    /// </summary>
    /// <param name="i_text"></param>
    public static void DeBug(string i_text)
    {
    }

    #region LocalNotificationsTip

    #region 比賽替代time
    /// <summary>
    /// All three tip methods cancel every pending local notification before scheduling their own,
    /// so only the most recent tip stays pending. The Time argument is passed as the delay and
    /// hides UnityEngine.Time inside the method.
    /// </summary>
    public void RankTip(int Time)
    {
        // A failed cancel deletes the two stored notification keys in PlayerPrefs; a failed
        // schedule is ignored.
        try
        {
            // 1. Cancel all current notifications
            SA_Singleton<UM_NotificationController>.Instance.CancelAllLocalNotifications();
        }
        catch
        {
            //資料泡沫化之後會出現找不到Key的狀況 所以先刪除在Tip
            //當偵測到「是否存在相同Notify ID」時，在先刪除本機端的Key ID Bookmark Array避免在存檔時重複
            if (PlayerPrefs.HasKey("AndroidNotificationManagerKey")) { PlayerPrefs.DeleteKey("AndroidNotificationManagerKey"); }
            if (PlayerPrefs.HasKey("AndroidNotificationManagerKey_ID")) { PlayerPrefs.DeleteKey("AndroidNotificationManagerKey_ID"); }
        }
        // Title and message are fixed strings in the code.
        try
        {       //目前這個Try Tip 是「單一大于=0 Tip」
            int TipTime = Time;
            string tipTitle = "Tap點擊傳說";
            string tipMessage = "賽季已經開始囉!!!趕快加入一決高下";
            SA_Singleton<UM_NotificationController>.Instance.ScheduleLocalNotification(tipTitle, tipMessage, TipTime);
        }
        catch
        {
        }
    }
    /// <summary>
    /// Same cancel-then-schedule pattern with the pet message.
    /// </summary>
    public void PetTip(int Time)
    {
        try
        {
            // 1. Cancel all current notifications
            SA_Singleton<UM_NotificationController>.Instance.CancelAllLocalNotifications();
        }
        catch
        {
            //資料泡沫化之後會出現找不到Key的狀況 所以先刪除在Tip
            //當偵測到「是否存在相同Notify ID」時，在先刪除本機端的Key ID Bookmark Array避免在存檔時重複
            if (PlayerPrefs.HasKey("AndroidNotificationManagerKey")) { PlayerPrefs.DeleteKey("AndroidNotificationManagerKey"); }
            if (PlayerPrefs.HasKey("AndroidNotificationManagerKey_ID")) { PlayerPrefs.DeleteKey("AndroidNotificationManagerKey_ID"); }
        }
        try
        {       //目前這個Try Tip 是「單一大于=0 Tip」
            int TipTime = Time;
            string tipTitle = "Tap點擊傳說";
            string tipMessage = "您的寵物已經全部歸隊，等待您回來帶領他們探險";
            SA_Singleton<UM_NotificationController>.Instance.ScheduleLocalNotification(tipTitle, tipMessage, TipTime);
        }
        catch
        {
        }
    }

    /// <summary>
    /// Same pattern; BeforeReportBattle calls it with 259200 s on every report, pushing the
    /// offline-coin reminder 72 h ahead each time.
    /// </summary>
    public void OfflineCoinTip(int Time)
    {
        try
        {
            // 1. Cancel all current notifications
            SA_Singleton<UM_NotificationController>.Instance.CancelAllLocalNotifications();
        }
        catch
        {
            //資料泡沫化之後會出現找不到Key的狀況 所以先刪除在Tip
            //當偵測到「是否存在相同Notify ID」時，在先刪除本機端的Key ID Bookmark Array避免在存檔時重複
            if (PlayerPrefs.HasKey("AndroidNotificationManagerKey")) { PlayerPrefs.DeleteKey("AndroidNotificationManagerKey"); }
            if (PlayerPrefs.HasKey("AndroidNotificationManagerKey_ID")) { PlayerPrefs.DeleteKey("AndroidNotificationManagerKey_ID"); }
        }
        try
        {       //目前這個Try Tip 是「單一大于=0 Tip」
            int TipTime = Time;
            string tipTitle = "Tap點擊傳說";
            string tipMessage = "離線金幣已達上限，勇者們回來繼續探險吧!!!";
            SA_Singleton<UM_NotificationController>.Instance.ScheduleLocalNotification(tipTitle, tipMessage, TipTime);
        }
        catch
        {
        }
    }

    #endregion

    #endregion

    #region 伺服器存檔禦防魔改
    /// <summary>
    /// 存檔
    /// </summary>
    /// <param name="_json"></param>
    /// <param name="_saveMustBe"></param>
    public void savePxData(JSONClass _json, bool _saveMustBe = false)
    {
        // While a write's 30 s hold is active, non-forced saves are skipped; _saveMustBe starts
        // another write anyway.
        if (m_saveReturn && !_saveMustBe)
        {
            return;
        }
        StartCoroutine(savePxDataWait(_json));
    }

    /// <summary>
    /// On success the server time becomes the new reference, local play time restarts from 0 and
    /// the next check is due in 300 s. On error nothing is changed.
    /// </summary>
    private void LoadServerTime(string err, string message)
    {
        if (err == null)
        {
            m_LoadServerTime = Convert.ToDateTime(message);
            m_GameDuration = 0;
            m_isRunTime = true;
            StartCoroutine(CheckServerTime());
        }
    }

    /// <summary>
    /// Compares the new server time with the reference plus local play time, both to the second;
    /// both spans count whole days from DateTime.MinValue plus the time of day. Loaded at 10:00:00
    /// with 300 s played, 10:05:00 is expected; a server reading of 10:04:58 makes the ratio just
    /// under 1.
    /// </summary>
    private void NewServerTime(string err, string message)
    {
        if (err == null)
        {
            DeBug("新伺服器時間:" + Convert.ToDateTime(message).ToString() + "\n" + "舊伺服器時間:" + m_LoadServerTime.ToString() + "\n" + "相對伺服器時間:" + m_LoadServerTime.AddSeconds(m_GameDuration));
            TimeSpan _runTime = new TimeSpan((m_LoadServerTime.AddSeconds(m_GameDuration) - DateTime.MinValue).Days, m_LoadServerTime.AddSeconds(m_GameDuration).Hour, m_LoadServerTime.AddSeconds(m_GameDuration).Minute, m_LoadServerTime.AddSeconds(m_GameDuration).Second);
            TimeSpan _nowTime = new TimeSpan((Convert.ToDateTime(message) - DateTime.MinValue).Days, Convert.ToDateTime(message).Hour, Convert.ToDateTime(message).Minute, Convert.ToDateTime(message).Second);
            // Date and time are compared to the second. If the server clock is behind start time
            // plus local play time, the game warns and reloads the loading scene. Otherwise it
            // refetches and keeps checking.
            if (_nowTime.TotalSeconds / _runTime.TotalSeconds < 1)
            {
                // The notice text comes from the "confirmResumeGame" key, and the "loading" scene
                // is then loaded asynchronously.
                TextEffect.Notice(TextLocalization.Language.text("confirmResumeGame"));
                UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("loading");
            }
            else
            {
                // A reading that passes starts the next 300 s cycle through LoadServerTime.
                ZallaDexLogin.GameServer.LoadServerTime(LoadServerTime);
            }

        }
    }

    /// <summary>
    /// Play time stops counting before the request, so the duration compared in NewServerTime
    /// matches the moment of asking.
    /// </summary>
    private IEnumerator CheckServerTime()
    {
        yield return new WaitForSeconds(300);
        m_isRunTime = false;
        ZallaDexLogin.GameServer.LoadServerTime(NewServerTime);
    }

    /// <summary>
    /// 該事物是否執行
    /// </summary>
    /// <returns></returns>
    public bool savePxDataTest()
    {
        // Tells callers whether a local data write is still inside its hold.
        return m_saveReturn;
    }

    /// <summary>
    /// Writes the JSON text under the PlayerPrefs key "data", ignoring any exception, then holds
    /// m_saveReturn for m_saveWaitTime (30 s).
    /// </summary>
    private IEnumerator savePxDataWait(JSONClass _json)
    {
        m_saveReturn = true;
        try
        {
            PlayerPrefs.SetString("data", _json.ToString());
        }
        catch
        {
        }
        yield return new WaitForSeconds(m_saveWaitTime);
        m_saveReturn = false;
    }
    #endregion

    #region [課金寵物UP]

    /// <summary>
    /// Starts one enhancement sequence of i_amount steps; calls made while one runs run side by
    /// side.
    /// </summary>
    public void ShowPetUP(int i_amount)
    {
        StartCoroutine(PetUP(i_amount));
    }

    /// <summary>
    /// Each step raises the strengthen count of a random index 0..32 and shows its effect, 3 s
    /// apart, so m_StrengthenCount needs at least 33 entries.
    /// </summary>
    public IEnumerator PetUP(int d_amount)
    {
        for (int i = 0; i < d_amount; i++)
        {
            int _index = UnityEngine.Random.Range(0, 33);
            PetForm.instance.m_StrengthenCount[_index]++;
            PetEary.ShowEnhancement(_index);
            yield return new WaitForSeconds(3);
        }

    }
    #endregion

    #region [課金技能]
    /// <summary>
    /// Applies a purchased effect by number. Timed effects are set from server time rather than
    /// added to any remaining time, so buying one again restarts its period instead of extending
    /// it. Every call, including an unknown number, ends with a forced save.
    /// </summary>
    public void StartSkill(int i_CashNumber)
    {
        switch (i_CashNumber)
        {
            case (0):
                m_isCashSkill1 = true;
                StartCoroutine(CashSkill1());
                break;
            case (1):
                m_isCashSkill2 = true;
                StartCoroutine(CashSkill2());
                break;
            case (2):
                // Hold-to-tap for 2 minutes; the input handlers compare server time with this end.
                m_CashSkillTouchOverTime = ZallaDexLogin.GameServer.ServerTime.AddMinutes(2);
                m_Clontrol.m_OtherItemField.OpenUI();
                break;
            case (3):
                // One day without boss attacks on pets, checked in BossTime.
                m_CashSkillPetNotDeathOverTime = ZallaDexLogin.GameServer.ServerTime.AddDays(1);
                m_Clontrol.m_OtherItemField.OpenUI();
                break;
            case (4):
                for (int i = 0; i < m_Clontrol.m_HeroSkill.Length; i++)
                {
                    // Every hero skill's usage time is set one second before the current server
                    // time.
                    HeroSkillForm.instance.m_UsageTime[i] = ZallaDexLogin.GameServer.ServerTime.AddSeconds(-1).ToString();
                }
                break;
            case (5):
                // One-day end time for the TonTon effect.
                m_CashSkillBakemonoTonTonOverTime = ZallaDexLogin.GameServer.ServerTime.AddDays(1);
                m_Clontrol.m_OtherItemField.OpenUI();
                break;
        }
        PXSave.save(true);
    }

    #region 玄奘
    private IEnumerator CashSkill1()
    {
        // Pays 5000 times the base coin of a normal monster at the current level, without bonuses.
        // At L = 10: ceil(1683 * 0.0245) = 42, so 42 * 5000 = 210000.
        double i_HP = 18.5f * System.Math.Pow(1.57, System.Math.Min((int)PXSave.instance.NowLevel + 1, 156)) * System.Math.Pow(1.17, System.Math.Max(0, (int)PXSave.instance.NowLevel + 1 - 156));
        double i_addCoin = System.Math.Ceiling(i_HP * (0.02 + 0.00045 * System.Math.Min((int)PXSave.instance.NowLevel + 1, 150))) * 5000;
        m_Tanjian.Move(i_addCoin);
        // The flag stays up for 9 s after the move starts.
        yield return new WaitForSeconds(9);
        m_isCashSkill1 = false;
    }
    #endregion

    #region Coin浮游砲

    private IEnumerator CashSkill2()
    {
        // After the effect and a 1 s lead, up to ten blasts 0.2 s apart each deal 15% of the HP
        // captured before the first blast (one tenth plus half again). Six blasts take 90%, so the
        // seventh kills; the kill hides the touch panel during the transition, which ends the
        // loop.
        GFX _CashSkill2 = ObjectPool.instance.GetObj<GFX>("CashSkill2");
        if (_CashSkill2 != null)
        {
            _CashSkill2.Setup(m_NowCharacter.transform.position);
        }
        MasterAudio.PlaySoundAndForget("CashSkill2");
        yield return new WaitForSeconds(1);
        StartCoroutine(Shake());
        double i_AllHP = m_NowBakemono.m_HP;
        for (int i = 0; i < 10; i++)
        {
            if (m_TouchPanel.activeSelf)
            {
                double i_Damage = i_AllHP / 10;
                i_Damage = i_Damage + (i_Damage * 0.5);
                // Each blast goes through the same death check as a tap.
                m_NowBakemono.Damage(2, i_Damage, 1.0f, false, false);
                m_BossHP = m_NowBakemono.m_HP;
                BakemonoisDeath(m_NowBakemono.m_HP);
                FloatTextPanel.FloatShow(ACValue.instance.SetString(i_Damage), 60, 0, new Vector3(0, 500, 0), 1.2f, 0.7f);
                MasterAudio.PlaySoundAndForget("CashSkill2Boom");
                yield return new WaitForSeconds(0.2f);
            }
            else
            {
                break;
            }
        }

        yield return new WaitForSeconds(2);
        // The flag stays up 2 s after the last blast.
        m_isCashSkill2 = false;
    }

    /// <summary>
    /// 震動
    /// </summary>
    /// <returns></returns>
    private IEnumerator Shake()
    {
        // Stronger, longer shake than Wobble: about 1.5 s of random x offsets in -20..19 on each
        // wobble panel, then the panels are reset to zero.
        float timecount = 0;
        while(timecount <= 1.5f)
        {
            timecount += Time.deltaTime;
            for (int i = 0; i < m_WobblePanel.Length; i++)
            {
                m_WobblePanel[i].transform.localPosition = new Vector3(UnityEngine.Random.Range(-20, 20), 0, 0);
            }
            yield return new WaitForSeconds(Time.deltaTime);
        }
        for (int i = 0; i < m_WobblePanel.Length; i++)
        {
            m_WobblePanel[i].transform.localPosition = Vector3.zero;
        }
        
    }
    #endregion
    #endregion
}
