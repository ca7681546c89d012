using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Cast button of one of the six hero skills. HeroSkillForm keeps its state: 0 not learned, 1
/// ready, 2 running, 3 cooling down until m_UsageTime (a server-time string). Skill 1 strikes the
/// monster at once; skills 2-6 hold a buff for HeroSkillForm's duration, lengthened by the artifact
/// HT bonus. HeroSkillForm's cooldown follows, shortened by the artifact CD bonus.
/// </summary>
public class HeroSkill : MonoBehaviour
{
    public UISprite m_Icon;
    public UISprite m_CoolMask;
    public UILabel m_TimeTxt;

    /// <summary>
    /// Power per skill level, in percent: the strike's damage (of the touch damage), crit chance,
    /// crit damage (of the base x10), touch damage, pet DPS and touch coin (of a monster's coin).
    /// </summary>
    static readonly float[] m_Power = { 1000f, 5f, 50f, 100f, 50f, 200f };
    /// <summary>
    /// Buffs of this skill that are running.
    /// </summary>
    int m_Running;

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = OnSkillClick;
    }

    int GetNumber()
    {
        return Array.IndexOf(PxTapGameControl.instance.m_Clontrol.m_HeroSkill, this);
    }

    public void SetSkill(int i_Hero)
    {
        int n = GetNumber();
        // A skill saved while running comes back cooling down: its buff did not outlive the game.
        if (HeroSkillForm.instance.GetSkillState(n) == 2 && m_Running == 0)
        {
            HeroSkillForm.instance.m_SkillState[n] = 3;
        }
        SetSkillIcon(i_Hero);
    }

    public void SetSkillIcon(int i_Hero)
    {
        m_Icon.spriteName = "CHS0" + (i_Hero * 6 + GetNumber() + 1).ToString("00");
    }

    /// <summary>
    /// The reward buff: the skill's effect, without its cooldown, for half its duration less the
    /// artifact CD percent, the time RewardPanel shows.
    /// </summary>
    public void BuffSkill()
    {
        int n = GetNumber();
        PxTapGameControl.instance.StartCoroutine(Buff(n, HeroSkillForm.instance.GetDurationTime(n) * (1f - GetBonus(n, false) / 100f) / 2f, false));
    }

    void Update()
    {
        int n = GetNumber();
        int state = HeroSkillForm.instance.GetSkillState(n);
        double left = 0;
        if (state == 3)
        {
            left = Convert.ToDateTime(HeroSkillForm.instance.GetUsageTime(n)).Subtract(ZallaDexLogin.GameServer.ServerTime).TotalSeconds;
            if (left <= 0)
            {
                state = HeroSkillForm.instance.m_SkillState[n] = 1;
            }
        }
        m_Icon.color = (state == 1 || state == 2) ? Color.white : Color.grey;
        m_CoolMask.fillAmount = (state == 3) ? (float)(left / GetCoolTime(n)) : 0f;
        m_TimeTxt.text = (state == 3) ? ((int)left).ToString() : string.Empty;
    }

    void OnSkillClick(GameObject i_go)
    {
        int n = GetNumber();
        // The strike needs a monster on the field.
        if (HeroSkillForm.instance.GetSkillState(n) != 1 || (n == 0 && !PxTapGameControl.instance.m_TouchPanel.activeSelf))
        {
            return;
        }
        float time = (n == 0) ? 0f : HeroSkillForm.instance.GetDurationTime(n) * (1f + GetBonus(n, true) / 100f);
        HeroSkillForm.instance.m_UsageTime[n] = ZallaDexLogin.GameServer.ServerTime.AddSeconds(time + GetCoolTime(n)).ToString();
        if (n == 0)
        {
            HeroSkillForm.instance.m_SkillState[n] = 3;
            PXSave.instance.SkillCount = PXSave.instance.SkillCount + 1;
            PxTapGameControl control = PxTapGameControl.instance;
            control.m_NowBakemono.Damage(3, HeroForm.instance.GetAllTouchDamage() * GetPower(n) / 100, 1f, false, false);
            control.m_BossHP = control.m_NowBakemono.m_HP;
            control.BakemonoisDeath(control.m_BossHP);
        }
        else
        {
            HeroSkillForm.instance.m_SkillState[n] = 2;
            PxTapGameControl.instance.StartCoroutine(Buff(n, time, true));
        }
        PxTapGameControl.instance.UIUpdateNOW();
    }

    static float GetCoolTime(int n)
    {
        return HeroSkillForm.instance.GetCoolDownTime(n) * (1f - GetBonus(n, false) / 100f);
    }

    static float GetPower(int n)
    {
        return m_Power[n] * Mathf.Max(HeroSkillForm.instance.GetSkillLv(n), 1) * HeroSkillForm.instance.m_HeroAddition[n];
    }

    /// <summary>
    /// The artifact bonus in percent: duration (HT) or cooldown (CD). Skill 1 has no duration.
    /// </summary>
    static float GetBonus(int n, bool i_HT)
    {
        ArtifactForm af = ArtifactForm.instance;
        float[] bonus = i_HT
            ? new float[] { 0f, af.m_Skill2_HT, af.m_Skill3_HT, af.m_Skill4_HT, af.m_Skill5_HT, af.m_Skill6_HT }
            : new float[] { af.m_Skill1_CD, af.m_Skill2_CD, af.m_Skill3_CD, af.m_Skill4_CD, af.m_Skill5_CD, af.m_Skill6_CD };
        return bonus[n];
    }

    /// <summary>
    /// Runs on PxTapGameControl so that hiding the button does not stop it. A cast ends in the
    /// cooldown unless the skills were reset meanwhile.
    /// </summary>
    IEnumerator Buff(int n, float i_Time, bool i_isCast)
    {
        float power = GetPower(n);
        m_Running++;
        SetBuff(n, power);
        yield return new WaitForSeconds(i_Time);
        SetBuff(n, -power);
        m_Running--;
        if (i_isCast && HeroSkillForm.instance.GetSkillState(n) == 2)
        {
            HeroSkillForm.instance.m_SkillState[n] = 3;
        }
    }

    static void SetBuff(int n, float i_Power)
    {
        PxTapGameControl control = PxTapGameControl.instance;
        switch (n)
        {
            case 1:
                control.m_Crit += i_Power / 100f;
                break;
            case 2:
                control.m_CritDamage += i_Power / 10f;
                break;
            case 3:
                HeroForm.instance.m_DamageBuff += i_Power;
                break;
            case 4:
                HeroForm.instance.m_ChangeBuffPetDPS += i_Power;
                break;
            case 5:
                control.m_TouchCoin += i_Power;
                control.m_TouchCoinSkill = control.m_TouchCoin > 0.5f;
                break;
        }
    }
}
