/*
 * Shows the daily boss trophy list and claims the current trophy's reward through the game server.
 * When the panel is enabled, the first time fills the static trophy arrays from the server lists
 * and later times only refresh the buttons. Collect sends a trophy query, and OnCollect then
 * grants the reward. Currency and most items are granted locally and saved. Three item ids instead
 * send a second item query whose callback finishes the grant, so the loading screen stays up until
 * that reply arrives.
 */
using System;
using System.Linq;
using UnityEngine;
using DarkTonic.MasterAudio;
using ZallaDexLogin;

public class DailyBossTask : MonoBehaviour
{
    /// <summary>
    /// One button per filtered trophy, addressed by trophy index, so this array must hold at least
    /// as many entries as Trophy.
    /// </summary>
    public TrophyBossButt[] buttons;
    /// <summary>
    /// Static, so every instance shares the arrays that the last Init filled.
    /// </summary>
    public static DailyMission[] Daily;
    public static Trophy[] Trophy;
    private bool isInitialized;
    /// <summary>
    /// The item-query callbacks receive only error and message strings, so the pet amount is kept
    /// here for CheckItem10Server to read.
    /// </summary>
    private int m_PetUpAmount;

    public void Init()
    {
        // Keeps entries whose names start with the two given characters; every name must have at
        // least two characters or the indexing throws.
        Daily = GameServer.Daily.Where(x => x.TrophyName[0] == 'D' && x.TrophyName[1] == '9').ToArray();
        Trophy = GameServer.Trophy.Where(x => x.TrophyName[0] == 'M' && x.TrophyName[1] == '9').ToArray();

        for (int i = 0; i < Trophy.Length; i++)
        {
            buttons[i].SetTrophy(i);
        }
        isInitialized = true;
    }
    public void Collect()
    {
        Loading.WaitShow();
        // DailyBoss counts from 1, so the value must lie between 1 and Trophy.Length; for example,
        // 3 claims Trophy[2].
        GameServer.trophyQuery(Trophy[(int)PXSave.instance.DailyBoss - 1].TrophyName, OnCollect);
    }
    void OnCollect(string error, string message)
    {
        // A null error means the claim succeeded; the same index is read again below, so DailyBoss
        // must not change before the reply.
        if (error == null)
        {
            Trophy[(int)PXSave.instance.DailyBoss - 1].collected = true;
            Reward reward = Trophy[(int)PXSave.instance.DailyBoss - 1].reward;
            MasterAudio.PlaySoundAndForget("Get");
            if (reward.rewardType == RewardType.currency)
            {
                PXSave.earnCurrency((InGameCurrency)reward.rewardEnum, reward.amount);
                // Only currency 0 gets a notice; N0 adds group separators and drops decimals, so
                // 12345 shows as 12,345 under an English culture.
                if (reward.rewardEnum == 0)
                {
                    TextEffect.Notice(TextLocalization.Language.text("earn") + ' ' + reward.amount.ToString("N0") + ' ' + TextLocalization.Language.text(CheckinTab.currencyString[reward.rewardEnum]));
                }
                Loading.Hide();
                PXSave.save();
            }
            else
            {
                // The item string must be an integer or Parse throws before any grant.
                int item = int.Parse(reward.item);

                switch (item)
                {
                    // Items 8, 9 and 10 leave the loading screen up; their server callbacks hide
                    // it and apply the effect.
                    case 8:
                        GameServer.itemQuery(new ItemQuery(ItemAction.use, reward.item, reward.amount), CheckItem08Server);
                        break;
                    case 9:
                        GameServer.itemQuery(new ItemQuery(ItemAction.use, reward.item, reward.amount), CheckItem09Server);
                        break;
                    case 10:
                        m_PetUpAmount = reward.amount;
                        GameServer.itemQuery(new ItemQuery(ItemAction.use, reward.item, reward.amount), CheckItem10Server);
                        break;
                    case 11:
                        Loading.Hide();
                        PxTapGameControl.instance.m_ItemPetUPWeapon += reward.amount;
                        // Turning the button off and on again runs its OnDisable and OnEnable
                        // handlers.
                        PxTapGameControl.instance.m_Clontrol.m_PetWeaponBtn.SetActive(false);
                        PxTapGameControl.instance.m_Clontrol.m_PetWeaponBtn.SetActive(true);
                        PXSave.save();
                        break;
                    case 101:
                        Loading.Hide();
                        PxTapGameControl.instance.m_ItemCashItem01 += reward.amount;
                        PXSave.save();
                        break;
                    case 111:
                        Loading.Hide();
                        PxTapGameControl.instance.m_ItemCashItem02 += reward.amount;
                        PXSave.save();
                        break;
                    case 121:
                        Loading.Hide();
                        PxTapGameControl.instance.m_ItemCashItem03 += reward.amount;
                        PXSave.save();
                        break;
                    case 131:
                        Loading.Hide();
                        PxTapGameControl.instance.m_ItemCashItem04 += reward.amount;
                        PXSave.save();
                        break;
                    case 141:
                        Loading.Hide();
                        PxTapGameControl.instance.m_ItemCashItem05 += reward.amount;
                        PXSave.save();
                        break;
                    case 151:
                        Loading.Hide();
                        PxTapGameControl.instance.m_ItemCashItem06 += reward.amount;
                        PXSave.save();
                        break;
                    // An unknown item id is granted nothing here and nothing is saved, but the
                    // notice below still appears.
                    default:
                        Loading.Hide();
                        break;
                }
                // For items 8, 9 and 10 this notice appears before the second server reply, even
                // if that reply later fails.
                TextEffect.Notice(TextLocalization.Language.text("earn") + " [0080DD]" + TextLocalization.Language.text(reward.item) + "[-]");
            }
        }
        else
        {
            // The trophy stays uncollected, so the claim can be tried again.
            Loading.Hide();
            TextEffect.Notice(TextLocalization.Language.text("confirmResumeGame"));
        }
    }

    void Refresh()
    {
        for (int i = 0; i < Trophy.Length; i++)
        {
            buttons[i].SetTrophy(i);
        }
    }

    void OnDisable()
    {
        UITooltip.Hide();
    }


    /// <summary>
    /// The first enable runs Init, and later enables only redraw the buttons from the existing
    /// arrays.
    /// </summary>
    void OnEnable()
    {
        if (isInitialized)
        {
            Refresh();
        }
        else
        {
            Init();
        }
    }


    void CheckItem10Server(string err, string message)
    {
        Loading.Hide();
        if (err != null)
        {
            TextEffect.Notice(TextLocalization.Language.text("confirmResumeGame"));
        }
        else
        {
            PxTapGameControl.instance.ShowPetUP(m_PetUpAmount);
            PXSave.save();
        }
    }

    void CheckItem09Server(string err, string message)
    {
        Loading.Hide();
        if (err != null)
        {
            TextEffect.Notice (TextLocalization.Language.text ("confirmResumeGame"));
        }
        else
        {
            DateTime now = GameServer.ServerTime;
            // The end time is taken from server time, not the device clock; a server time of 10:00
            // ends the doubled rewards at 10:00 the next day.
            PxTapGameControl.instance.m_DoubleRewardsOverTime = now.AddHours (24);
            PxTapGameControl.instance.m_DoubleRewards = true;
            PXSave.save ();
        }
    }
    void CheckItem08Server(string err, string message)
    {
        Loading.Hide();
        if (err != null)
        {
            TextEffect.Notice (TextLocalization.Language.text ("confirmResumeGame"));
        }
        else
        {
            // The integer Range excludes its upper bound, so rand is 0 to 4 and exactly one case
            // adds one item.
            int rand = UnityEngine.Random.Range(0, 5);
            switch (rand)
            {
                case 0: PxTapGameControl.instance.m_CashItem01++; break;
                case 1: PxTapGameControl.instance.m_CashItem02++; break;
                case 2: PxTapGameControl.instance.m_CashItem03++; break;
                case 3: PxTapGameControl.instance.m_CashItem04++; break;
                case 4: PxTapGameControl.instance.m_CashItem06++; break;
            }

            PXSave.save ();
        }
    }
}
