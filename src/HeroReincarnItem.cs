using System;
using UnityEngine;

/// <summary>
/// Rebirth row: from hero level 100 a rebirth pays TransCrystal (a tenth of the stage plus a
/// hundredth of the hero level) and starts PxTapGameControl.HeroReincarnGO. m_RankBtn is the rank
/// prompt's join button: it enters the ranking and makes the rebirth a ranked one.
/// </summary>
public class HeroReincarnItem : MonoBehaviour
{
    public UILabel m_Earn;
    public GameObject m_Btn;
    public GameObject m_RankBtn;

    const int m_NeedLv = 100;

    void Start()
    {
        UIEventListener.Get(m_Btn).onClick = OnReincarnClick;
        UIEventListener.Get(m_RankBtn).onClick = OnRankClick;
    }

    static double GetEarn(int i_Level)
    {
        return Math.Floor((int)PXSave.instance.NowLevel / 10.0) + Math.Floor(i_Level / 100.0);
    }

    /// <summary>
    /// Below the needed hero level the row shows that level instead of the TransCrystal earned.
    /// </summary>
    public void SetItem(int i_Level)
    {
        m_Earn.text = (i_Level < m_NeedLv) ? "Lv " + m_NeedLv : ACValue.instance.SetString(GetEarn(i_Level));
    }

    void OnReincarnClick(GameObject i_go)
    {
        Reincarn(false);
    }

    void OnRankClick(GameObject i_go)
    {
        Reincarn(true);
    }

    void Reincarn(bool i_isRank)
    {
        int level = (int)PxTapGameControl.instance.m_CharacterLV;
        if (level < m_NeedLv)
        {
            return;
        }
        if (i_isRank)
        {
            PxTapGameControl.instance.m_isRank = 1;
        }
        double earn = GetEarn(level);
        PXSave.earnCurrency(InGameCurrency.TransCrystal, earn);
        ZallaDexLogin.GameServer.statsQuery(new ZallaDexLogin.StatsQuery(ZallaDexLogin.StatsAction.earn, "TransCrystal", earn),
            new ZallaDexLogin.ZallaDexProfileCallback(PxTapGameControl.instance.NowUpdateUI));
        PxTapGameControl.instance.HeroReincarnGO(i_isRank);
    }
}
