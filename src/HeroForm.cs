/*
 * Holds the equipped-item state of all six slots in static fields shared with the equipment
 * screen, which writes them on equip. Per-instance damage and coin values are read through the
 * getters, and Awake stores the latest instance.
 */
using UnityEngine;

public class HeroForm : MonoBehaviour
{

    public static HeroForm instance;
    public static GFXS m_1xx = null;
    public static GFXS m_2xx = null;
    public static GFXS m_3xx = null;
    public static GFX m_4xx = null;
    public static GFXS m_5xx = null;
    public static GFXS m_6xx = null;
    /// <summary>
    /// Each slot array holds [0] item name, [1] empty when nothing is equipped, [2] level, [3] a
    /// further value and [4] list index, where -1 means none.
    /// </summary>
    public static string[] m_EM1xx = {"0", string.Empty, "0", "0","-1"};
    public static string[] m_EM2xx = {"0", string.Empty, "0", "0","-1"};
    public static string[] m_EM3xx = {"0", string.Empty, "0", "0","-1"};
    public static string[] m_EM4xx = {"0", string.Empty, "0", "0","-1"};
    public static string[] m_EM5xx = {"0", string.Empty, "0", "0","-1"};
    public static string[] m_EM6xx = {"0", string.Empty, "0", "0","-1"};
    public double m_DamageBuff;
    public double m_ChangeBuffPetDPS;
    public int m_ChangeBuffAFLeveUp;
    public int m_ChangeBuffSkillLevel;
    public double m_AttackDamage = 1;
    public double m_SpendCoin = 5;
    public int m_LvUpxN = 1;
    public float m_ChangeBuffEMAby = 1;

    void Awake()
    {
        instance = this;
    }

    public double GetAllTouchDamage()
    {
        // Applies the buff as a percentage: 10 with a buff of 50 gives 10 × 1.5 = 15.
        return m_AttackDamage * (1 + m_DamageBuff / 100);
    }

    public double GetDMG()
    {
        return m_AttackDamage;
    }

    public double GetSpendCoin()
    {
        return m_SpendCoin;
    }
}
