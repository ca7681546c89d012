using UnityEngine;
using System;

/// <summary>
/// Pet data singleton: 33 pets with level, state, evolution, revival time, skill and strengthen
/// counts, their DPS and the passive bonuses of the pets that have learned their skill.
/// State 0 is not owned, 1 alive, 2 alive with its skill learned, 3 dead until m_RebornTime.
/// </summary>
public class PetForm : MonoBehaviour
{
    public static PetForm instance;

    public const int m_PetMax = 33;

    public int[] m_Lv = new int[m_PetMax];
    public int[] m_SkillCount = new int[m_PetMax];
    public int[] m_State = new int[m_PetMax];
    public int[] m_Evolution = new int[m_PetMax];
    public int[] m_StrengthenCount = new int[m_PetMax];
    public string[] m_RebornTime = new string[m_PetMax];

    /// <summary>
    /// Passive bonus of each pet, in percent except m_Critpasu, which is a fraction (0.01 = 1%).
    /// Each pet gives one kind, in turn by its number: damage (on crits), coin, crit, boss
    /// damage, treasure coin.
    /// </summary>
    public float[] m_DMGpasu = new float[m_PetMax];
    public float[] m_addCoin = new float[m_PetMax];
    public float[] m_Critpasu = new float[m_PetMax];
    public float[] m_BossAddDamage = new float[m_PetMax];
    public float[] m_addRWCoin = new float[m_PetMax];
    /// <summary>
    /// Sum of m_DMGpasu that the UI refresh clears before the pet rows are set again.
    /// </summary>
    public float m_DDMGpasu;

    public int m_LvUpxN = 1;

    // DPS of pet n at level 1 is m_BaseDps * m_DpsRate^n; each level adds the same again.
    public double m_BaseDps = 5;
    public double m_DpsRate = 2.5;

    void Awake()
    {
        instance = this;

        for (int i = 0; i < m_PetMax; i++)
        {
            m_RebornTime[i] = new DateTime().ToString();
            // Pets 0-4 give 5 (crit 0.005), pets 5-9 give 10 (0.01) and so on.
            float _step = i / 5 + 1;
            switch (i % 5)
            {
                case 0: m_DMGpasu[i] = 10 * _step; break;
                case 1: m_addCoin[i] = 5 * _step; break;
                case 2: m_Critpasu[i] = 0.005f * _step; break;
                case 3: m_BossAddDamage[i] = 10 * _step; break;
                case 4: m_addRWCoin[i] = 10 * _step; break;
            }
        }
    }

    public int GetLv(int i_Pet)
    {
        return m_Lv[i_Pet];
    }

    public int GetSkillCount(int i_Pet)
    {
        return m_SkillCount[i_Pet];
    }

    public int GetPetState(int i_Pet)
    {
        return m_State[i_Pet];
    }

    public int GetEvolution(int i_Pet)
    {
        return m_Evolution[i_Pet];
    }

    public int GetStrengthenCount(int i_Pet)
    {
        return m_StrengthenCount[i_Pet];
    }

    public string GetRebornTime(int i_Pet)
    {
        return m_RebornTime[i_Pet];
    }

    /// <summary>
    /// DPS of one pet whatever its state: level times its base, doubled by evolution, +10% per
    /// strengthening, raised by the artifact and equipment DPS percent and the hero's pet buff.
    /// </summary>
    public double GetDps(int i_Pet)
    {
        return m_BaseDps * Math.Pow(m_DpsRate, i_Pet) * m_Lv[i_Pet]
            * (1 + m_Evolution[i_Pet])
            * (1 + m_StrengthenCount[i_Pet] * 0.1)
            * (1 + (ArtifactForm.instance.GetAllAFDPS() + EquipmentFrom.GetAllDamage()) / 100.0)
            * (1 + HeroForm.instance.m_ChangeBuffPetDPS / 100);
    }

    /// <summary>
    /// DPS of the pets that are alive.
    /// </summary>
    public double GetAllDPS()
    {
        double _dps = 0;
        for (int i = 0; i < m_PetMax; i++)
        {
            if (m_State[i] == 1 || m_State[i] == 2)
                _dps += GetDps(i);
        }
        return _dps;
    }

    public int GetAllLv()
    {
        int _lv = 0;
        for (int i = 0; i < m_PetMax; i++)
            _lv += m_Lv[i];
        return _lv;
    }

    // The totals count only the pets that are alive with their skill learned (state 2).
    float GetPassive(float[] i_Passive)
    {
        float _all = 0;
        for (int i = 0; i < m_PetMax; i++)
        {
            if (m_State[i] == 2)
                _all += i_Passive[i];
        }
        return _all;
    }

    /// <summary>
    /// Crit chance as a fraction.
    /// </summary>
    public float GetPetSkillCrit()
    {
        return GetPassive(m_Critpasu);
    }

    public float GetPetSkillCritDamage()
    {
        return GetPassive(m_DMGpasu);
    }

    public float GetPetSkillBossDamage()
    {
        return GetPassive(m_BossAddDamage);
    }

    public float GetPetSkillMoneyCoin()
    {
        return GetPassive(m_addRWCoin);
    }

    /// <summary>
    /// Checks the loaded pets before the game starts: the owned pets are counted, and a dead pet
    /// whose revival time cannot be read is alive again.
    /// </summary>
    public static void CheckPetEX()
    {
        int _count = 0;
        DateTime _time;
        for (int i = 0; i < m_PetMax; i++)
        {
            if (instance.m_State[i] == 3 && !DateTime.TryParse(instance.m_RebornTime[i], out _time))
                instance.m_State[i] = 1;
            if (instance.m_State[i] != 0)
                _count++;
        }
        PxTapGameControl.instance.m_PetCount = _count;
    }

    /// <summary>
    /// Rebirth: every pet is lost with its level and skills; evolution and strengthening are kept.
    /// </summary>
    public static void ResetPet()
    {
        for (int i = 0; i < m_PetMax; i++)
        {
            instance.m_Lv[i] = 0;
            instance.m_SkillCount[i] = 0;
            instance.m_State[i] = 0;
            instance.m_RebornTime[i] = new DateTime().ToString();
        }
    }
}
