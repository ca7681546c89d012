using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Equipment data singleton: the equipment owned in each of the 6 groups, the new items, the
/// tier that the total equipment level reaches and the points that tiers give.
/// Group n holds the items whose name starts with n+1: 1xx damage, 2xx crit damage, 3xx coin,
/// 4xx treasure coin, 5xx crit, 6xx touch damage. Only the equipped item of a group counts.
/// </summary>
public class EquipmentFrom : MonoBehaviour
{
    public static EquipmentFrom instance;

    /// <summary>
    /// Each entry is {name, key, level, grade}; see EquipmentHave.
    /// </summary>
    public List<string[]>[] m_EMHave = new List<string[]>[6];
    public List<string> m_NewEMItem = new List<string>();

    /// <summary>
    /// Tier: one for every 50 equipment levels, up to 80. Each tier gives one artifact, skill and
    /// equipment point, every 10th tier one more level to all artifacts and all skills, and each
    /// tier raises all equipment abilities by m_PtvAby percent.
    /// </summary>
    public int m_Ptv;
    public int m_AllAFPoints;
    public int m_AllSkillPoints;
    /// <summary>
    /// Points spent: extra levels per artifact, per hero skill and per equipment group.
    /// </summary>
    public int[] m_AFPoints = new int[30];
    public int[] m_SkillPoints = new int[6];
    public int[] m_EMPoints = new int[6];
    /// <summary>
    /// Per kind of points (SetPoints), the time after which they can be reset again.
    /// </summary>
    public string[] m_ResetTime = new string[] { string.Empty, string.Empty, string.Empty };

    /// <summary>
    /// Ability in percent per level by grade 1 (normal), 2 (rare), 3 (legend).
    /// </summary>
    public float[] m_GradeAby = new float[] { 0f, 1f, 2f, 4f };
    public float m_PtvAby = 2f;

    void Awake()
    {
        instance = this;

        for (int i = 0; i < m_EMHave.Length; i++)
            m_EMHave[i] = new List<string[]>();
    }

    static string[] GetSlot(int i_Group)
    {
        switch (i_Group)
        {
            case 0: return HeroForm.m_EM1xx;
            case 1: return HeroForm.m_EM2xx;
            case 2: return HeroForm.m_EM3xx;
            case 3: return HeroForm.m_EM4xx;
            case 4: return HeroForm.m_EM5xx;
            default: return HeroForm.m_EM6xx;
        }
    }

    static int FindEM(int i_Group, string i_Key)
    {
        for (int i = 0; i < instance.m_EMHave[i_Group].Count; i++)
        {
            if (instance.m_EMHave[i_Group][i][(int)EquipmentHave.key] == i_Key)
                return i;
        }
        return -1;
    }

    public static int GetEMQuantity(int i_Group)
    {
        return instance.m_EMHave[i_Group].Count;
    }

    public static string GetEMHave(int i_Group, int i_Number, int i_Field)
    {
        return instance.m_EMHave[i_Group][i_Number][i_Field];
    }

    public static int GetAllLv()
    {
        int _lv = 0;
        for (int i = 0; i < instance.m_EMHave.Length; i++)
            for (int j = 0; j < instance.m_EMHave[i].Count; j++)
                _lv += int.Parse(instance.m_EMHave[i][j][(int)EquipmentHave.level]);
        return _lv;
    }

    static int GetRemain(int[] i_Points)
    {
        int _remain = instance.m_Ptv;
        for (int i = 0; i < i_Points.Length; i++)
            _remain -= i_Points[i];
        return _remain;
    }

    public static int GetRemainAFPoints()
    {
        return GetRemain(instance.m_AFPoints);
    }

    public static int GetRemainSkillPoints()
    {
        return GetRemain(instance.m_SkillPoints);
    }

    public static int GetRemainEMPoints()
    {
        return GetRemain(instance.m_EMPoints);
    }

    /// <summary>
    /// The raise of all equipment abilities at the tier after i_Ptv.
    /// </summary>
    public static string SetEMLevelAby(int i_Ptv)
    {
        return "+" + ((i_Ptv + 1) * instance.m_PtvAby) + "%";
    }

    /// <summary>
    /// Ability in percent of the item equipped in a group: grade times its level plus the group's
    /// points, raised by the tier and the hero's equipment buff.
    /// </summary>
    static float GetAby(int i_Group)
    {
        string[] _slot = GetSlot(i_Group);
        int _number = FindEM(i_Group, _slot[1]);
        if (_number < 0)
            return 0;
        string[] _em = instance.m_EMHave[i_Group][_number];
        return instance.m_GradeAby[Mathf.Min(int.Parse(_em[(int)EquipmentHave.grade]), 3)]
            * (int.Parse(_em[(int)EquipmentHave.level]) + instance.m_EMPoints[i_Group])
            * (1 + instance.m_Ptv * instance.m_PtvAby / 100f)
            * HeroForm.instance.m_ChangeBuffEMAby;
    }

    public static float GetAllDamage()
    {
        return GetAby(0);
    }

    public static float GetCrityDamage()
    {
        return GetAby(1);
    }

    public static float GetAddCoin()
    {
        return GetAby(2);
    }

    public static float GetMoneyCoin()
    {
        return GetAby(3);
    }

    public static float GetCrity()
    {
        return GetAby(4);
    }

    public static float GetTouchDamage()
    {
        return GetAby(5);
    }

    static void SetPtv()
    {
        instance.m_Ptv = Mathf.Min(GetAllLv() / 50, 80);
        instance.m_AllAFPoints = instance.m_Ptv / 10;
        instance.m_AllSkillPoints = instance.m_Ptv / 10;
    }

    /// <summary>
    /// Adds a new item to its group, or raises the level of the one owned.
    /// </summary>
    public static void EarnEM(string i_Name, int i_Grade)
    {
        int _group = int.Parse(i_Name.Substring(0, 1)) - 1;
        int _number = FindEM(_group, i_Name);
        if (_number < 0)
        {
            instance.m_EMHave[_group].Add(new string[] { i_Name, i_Name, "1", i_Grade.ToString() });
            instance.m_NewEMItem.Add(i_Name);
        }
        else
        {
            string[] _em = instance.m_EMHave[_group][_number];
            _em[(int)EquipmentHave.level] = (int.Parse(_em[(int)EquipmentHave.level]) + 1).ToString();
            if (GetSlot(_group)[1] == i_Name)
                GetSlot(_group)[3] = _em[(int)EquipmentHave.level];
        }
        SetPtv();
    }

    /// <summary>
    /// At game start: the equipped items are owned, a new player gets the starting weapon (100)
    /// and attack (400) equipped, and the in-game effects of the equipped items are taken.
    /// </summary>
    public static void CheckInitEM()
    {
        for (int i = 0; i < instance.m_EMHave.Length; i++)
        {
            string[] _slot = GetSlot(i);
            if (string.IsNullOrEmpty(_slot[1]) && (i == 0 || i == 3))
            {
                _slot[0] = (i + 1) + "00";
                _slot[1] = _slot[0];
                _slot[2] = "1";
                _slot[3] = "1";
            }
            if (string.IsNullOrEmpty(_slot[1]))
                continue;
            if (FindEM(i, _slot[1]) < 0)
                instance.m_EMHave[i].Add(new string[] { _slot[0], _slot[1], _slot[3], _slot[2] });
            _slot[4] = FindEM(i, _slot[1]).ToString();
        }
        SetPtv();

        HeroForm.m_1xx = GetEffect(HeroForm.m_EM1xx);
        HeroForm.m_2xx = GetEffect(HeroForm.m_EM2xx);
        HeroForm.m_3xx = GetEffect(HeroForm.m_EM3xx);
        HeroForm.m_4xx = ObjectPool.instance.GetObj<GFX>(HeroForm.m_EM4xx[0]);
        HeroForm.m_5xx = GetEffect(HeroForm.m_EM5xx);
        HeroForm.m_6xx = GetEffect(HeroForm.m_EM6xx);
    }

    static GFXS GetEffect(string[] i_Slot)
    {
        return string.IsNullOrEmpty(i_Slot[1]) ? null : ObjectPool.instance.GetObj<GFXS>(i_Slot[0]);
    }
}
