/*
 * Fills a statistics panel each time the object is enabled, reading current values from shared
 * singletons (pet, artifact, equipment, game control and save data) and localized text. The labels
 * therefore show the state at the moment of opening and do not update while the panel stays open.
 * OnShareClick separately builds a comma-separated summary of character level, pet count and touch
 * damage. It hands that summary, with a localized title and caption, to GameServer.shareToFB.
 */
using UnityEngine;
using System;
using System.Xml.Schema;
using ZallaDexLogin;

public class AllStatistics : MonoBehaviour
{
    public UILabel m_NowPetLvTotal;
    public UILabel m_NowCrit;
    public UILabel m_NowCritDamage;
    public UILabel m_NowDPSRatio;
    public UILabel m_ReincarnLastTime;
    public UILabel m_KillBakemonoCount;
    public UILabel m_KillBossCount;
    public UILabel m_KillMonetBakemonoCount;
    public UILabel m_TouchCount;
    public UILabel m_CritCount;
    public UILabel m_SkillCount;
    public UILabel m_MaxLevel;
    public UILabel m_MaxCoin;
    public UILabel m_TcCount;
    public UILabel m_AtviceCount;
    public UILabel m_MaxPetDps;
    public UILabel m_MaxPetLevel;
    public UILabel m_ReincarnCount;
    public UILabel m_GameTimeTotal;
    public UILabel m_SkillCountTitle;

    void OnEnable()
    {
        m_NowPetLvTotal.text = PetForm.instance.GetAllLv().ToString();
        // The sums stay numeric until the final "%" is concatenated. Base plus pet crit are
        // fractions scaled by 100, while artifact and equipment crit are added as they are.
        // Example: 0.05 and 0.02 give 7, and adding 3 and 1 gives "11%".
        m_NowCrit.text = (PxTapGameControl.instance.m_Crit + PetForm.instance.GetPetSkillCrit()) * 100f + ArtifactForm.instance.m_Crit + EquipmentFrom.GetCrity() + "%";
        // Base multiplier scaled by the artifact, pet and equipment bonuses taken as percentages,
        // e.g. 2 × (1 + 50/100) = 3.
        m_NowCritDamage.text = (PxTapGameControl.instance.m_CritDamage * (1f + ((ArtifactForm.instance.m_CritDamage + PetForm.instance.GetPetSkillCritDamage() + EquipmentFrom.GetCrityDamage()) / 100f))).ToString();
        // Integer division truncates: a combined 250 shows as 2.
        m_NowDPSRatio.text = ((ArtifactForm.instance.GetAllAFDPS() + (int)EquipmentFrom.GetAllDamage()) / 100).ToString();
        TimeSpan relativeTime = new TimeSpan();
        // Year 1 is the default DateTime, meaning no value was stored; elapsed time then stays
        // zero.
        if (PXSave.instance.LastTransTime.Year != 1)
        {
            relativeTime = GameServer.ServerTime.Subtract(PXSave.instance.LastTransTime);
        }
        TimeSpan nowtime = relativeTime;
        // Any stored time before 2017, the default included, shows the not-reincarnated text
        // instead of an elapsed time.
        if (PXSave.instance.LastTransTime.Year < 2017)
        {
            m_ReincarnLastTime.text = TextLocalization.Language.text("NotRe");
        }
        else
        {
            m_ReincarnLastTime.text = nowtime.Days + TextLocalization.Language.text("day") + nowtime.Hours + TextLocalization.Language.text("hour") + nowtime.Minutes + TextLocalization.Language.text("minute");
        }
        m_KillBakemonoCount.text = ACValue.instance.SetString(PXSave.instance.KillBakemonoCount);
        m_KillBossCount.text = ACValue.instance.SetString(PXSave.instance.KillBossCount);
        m_KillMonetBakemonoCount.text = ACValue.instance.SetString(PXSave.instance.KillMoneyBakemonoCount);
        m_TouchCount.text = ACValue.instance.SetString(PXSave.instance.TouchCount);
        m_CritCount.text = ACValue.instance.SetString(PXSave.instance.CritCount);
        m_SkillCount.text = PXSave.instance.SkillCount.ToString();
        // The localized key for the skill name is built by appending the character value to the
        // prefix. That name is then substituted into the title's [skill] placeholder.
        m_SkillCountTitle.text = TextLocalization.Language.text("cohtap305").Replace("[skill]", TextLocalization.Language.text("cohtap002" + PxTapGameControl.instance.m_Character));
        m_MaxLevel.text = PXSave.instance.MaxLevel.ToString();
        m_MaxCoin.text = ACValue.instance.SetString(PXSave.instance.MaxCoin);
        m_TcCount.text = ACValue.instance.SetString(PXSave.instance.TcCount);
        m_AtviceCount.text = ArtifactForm.instance.GetAFHaveCount().ToString();
        m_MaxPetDps.text = ACValue.instance.SetString(PXSave.instance.MaxPetDps);
        m_MaxPetLevel.text = PXSave.instance.MaxPetLv.ToString();
        m_ReincarnCount.text = PXSave.instance.ReincarnCount.ToString();
        m_GameTimeTotal.text = GameServer.playerInfo.checkinTotal.ToString() + TextLocalization.Language.text("day");
    }

    public void OnShareClick()
    {
        System.Text.StringBuilder Text = new System.Text.StringBuilder();
        Text.Append(TextLocalization.Language.text("playerLvl") + ":");
        Text.Append((int)PxTapGameControl.instance.m_CharacterLV);
        Text.Append(",");
        Text.Append(TextLocalization.Language.text("petcount") + ":");
        Text.Append(PxTapGameControl.instance.m_PetCount);
        Text.Append(",");
        Text.Append(TextLocalization.Language.text("touchattack") + ":");
        Text.Append(ACValue.instance.SetString(HeroForm.instance.GetAllTouchDamage()));
        GameServer.shareToFB(
            "http://www.game-share.example/Qrcode/p3biTap.php",
            TextLocalization.Language.text("shareTitle"),
            TextLocalization.Language.text("shareCaption"),
            Text.ToString(),
            "http://www.game-share.example/p3btap128x128.jpg"
            );
    }
}
