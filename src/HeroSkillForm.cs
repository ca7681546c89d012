using UnityEngine;
using System;

/// <summary>
/// Hero skill data singleton: 6 skills with state, level, the time their cooldown is over,
/// duration, cooldown and addition, plus the hero-change skill.
/// State 0 is not learned, 1 ready, 2 in use, 3 cooling down until m_UsageTime.
/// </summary>
public class HeroSkillForm : MonoBehaviour
{
    public static HeroSkillForm instance;

    public int[] m_SkillState = new int[6];
    public int[] m_SkillLv = new int[6];
    public string[] m_UsageTime = new string[6];
    /// <summary>
    /// Power of each skill, 1 meaning its plain effect.
    /// </summary>
    public float[] m_HeroAddition = new float[] { 1f, 1f, 1f, 1f, 1f, 1f };
    /// <summary>
    /// Seconds a skill lasts (skill 1 acts at once) and seconds it then cools down.
    /// </summary>
    public float[] m_DurationTime = new float[] { 0f, 30f, 30f, 30f, 30f, 30f };
    public float[] m_CoolDownTime = new float[] { 600f, 900f, 1200f, 1800f, 2400f, 3600f };

    public int m_ChangeHeroState;
    public string m_ChangeHeroUsageTime = string.Empty;

    void Awake()
    {
        instance = this;

        for (int i = 0; i < m_UsageTime.Length; i++)
            m_UsageTime[i] = new DateTime().ToString();
    }

    public int GetSkillState(int i_Skill)
    {
        return m_SkillState[i_Skill];
    }

    public int GetSkillLv(int i_Skill)
    {
        return m_SkillLv[i_Skill];
    }

    public string GetUsageTime(int i_Skill)
    {
        return m_UsageTime[i_Skill];
    }

    public float GetDurationTime(int i_Skill)
    {
        return m_DurationTime[i_Skill];
    }

    public float GetCoolDownTime(int i_Skill)
    {
        return m_CoolDownTime[i_Skill];
    }

    /// <summary>
    /// Rebirth: every skill is unlearned, at its plain power and without cooldown.
    /// </summary>
    public static void ResetSkill()
    {
        for (int i = 0; i < instance.m_SkillState.Length; i++)
        {
            instance.m_SkillState[i] = 0;
            instance.m_SkillLv[i] = 0;
            instance.m_HeroAddition[i] = 1f;
            instance.m_UsageTime[i] = new DateTime().ToString();
        }
    }
}
