/*
 * Keeps relic data on a static instance set in Awake: a 30 by 10 string table loaded from the
 * Config/ArtifactForm resource, an owned table of 30 rows by 3 columns, and stat fields read by
 * other code. Owned rows 0 up to m_AFHaveCount are parsed with column 0 as the relic number and
 * column 2 as its level, so they must hold numeric strings. The next relic to offer starts at -1
 * and is picked by CheckNextAF or CheckAF.
 */
using UnityEngine;
using SimpleJSON;

public class ArtifactForm : MonoBehaviour
{
    public static ArtifactForm instance;
    public string[,] m_AFData;
    public string[,] m_AFHave;
    public int m_AFHaveCount;

    /// <summary>
    /// -1 means no next relic has been chosen yet; CheckNextAF only picks while it is -1.
    /// </summary>
    public int m_NextAFNumber = -1;

    public float m_Skill1_CD;
    public float m_Skill2_HT;
    public float m_Skill2_CD;
    public float m_Skill3_HT;
    public float m_Skill3_CD;
    public float m_Skill4_HT;
    public float m_Skill4_CD;
    public float m_Skill5_HT;
    public float m_Skill5_CD;
    public float m_Skill6_HT;
    public float m_Skill6_CD;

    public float m_Crit;
    public float m_CritDamage;
    public float m_TouchDamage;
    public int[] m_DPS;
    public int m_AFDPS;
    public float m_AFAddDPS_On;
    public float m_AFAddDPS_Off;

    public float m_Upgrade_SD;

    public float m_AFAddCoin_Off;
    public float m_AFAddCoin_On;
    public float m_AFAddCoin_Ordinary;
    public float m_AFAddCoin_Boss;
    public float m_AFAddCoin_Money;
    public float m_MoneyShow;
    public float m_AF10Coin_Ordinary;

    public float m_PetDeathPossibility;
    public float m_PetDeathTime;

    public float m_Holy_AD;

    public float m_Level_SD;

    public float m_BossHP_SD;
    public float m_BossTime_AD;

    void Awake()
    {
        instance = this;

        LoadJSON();
    }

    void LoadJSON()
    {
        JSONClass jsonfile = JSONNode.Parse(((TextAsset)Resources.Load("Config/ArtifactForm")).text) as JSONClass;
        m_AFData = new string[30, 10];

        // Reads exactly 30 rows of 10 entries from the AFData array.
        for (int i = 0; i < 30; i++)
            for (int j = 0; j < 10; j++)
                m_AFData[i, j] = (string)jsonfile["AFData"][i][j];

        m_AFHave = new string[30, 3];
        m_DPS = new int[30];
    }

    public int GetAFHaveCount()
    {
        return m_AFHaveCount;
    }

    public string GetAFData(int i_AFNumber, int i_AFData)
    {
        return m_AFData[i_AFNumber, i_AFData];
    }

    public string GetAFHave(int i_AFNumber, int i_AFData)
    {
        return m_AFHave[i_AFNumber, i_AFData];
    }

    public int GetNextNumber()
    {
        return m_NextAFNumber;
    }

    public int GetAllAFDPS()
    {
        return m_AFDPS;
    }

    public int GetMaxAFLevel()
    {
        int mlv = 0;
        for (int i = 0; i < GetAFHaveCount(); i++)
        {
            if (mlv < int.Parse(GetAFHave(i, 2)))
                mlv = int.Parse(GetAFHave(i, 2));
        }
        return mlv;
    }

    public static void CheckNextAF()
    {
        if (instance.m_NextAFNumber == -1)
            instance.m_NextAFNumber = Random.Range(0, 30);
        else
            return;
    }

    /// <summary>
    /// Starting at the requested number, moves forward and wraps past 29 until an unowned relic is
    /// found. With all 30 owned there is none, and the requested number stays.
    /// </summary>
    public static void CheckAF(int i_NextNumber)
    {
        instance.m_NextAFNumber = i_NextNumber;
        // The guard that the count is below 30 stops the scan when every relic is owned. Without
        // it, each number would match and the search would cycle forever.
        for (int i = 0; i < instance.GetAFHaveCount() && instance.GetAFHaveCount() < 30; i++)
            if (instance.m_NextAFNumber == int.Parse(instance.GetAFHave(i, 0)))
            {
                instance.m_NextAFNumber++;
                // Restarting at -1, which the loop's increment turns into 0, rechecks the new
                // number against every owned row. Example: with 3 and 4 owned, a request for 3
                // gives 4, then 5.
                i = -1;
                if (instance.m_NextAFNumber == 30)
                    instance.m_NextAFNumber = 0;
            }
    }
}
