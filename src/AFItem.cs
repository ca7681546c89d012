using System;
using UnityEngine;

/// <summary>
/// Row of an owned artifact (its place in ArtifactField.m_AFItem is its row in
/// ArtifactForm.m_AFHave). SetInfor puts the artifact's effect into its ArtifactForm bonus field;
/// a tap opens AFInfo for it.
/// </summary>
public class AFItem : MonoBehaviour
{
    public UILabel m_Name;
    public UILabel m_Lv;
    public UILabel m_Aby;
    public AFInfo m_AFInfo;

    /// <summary>
    /// The ArtifactForm field of each artifact number, in the order AFInfo.SetAbility clears them.
    /// </summary>
    static readonly string[] m_Field = {
        "m_Skill1_CD", "m_Skill2_CD", "m_Skill2_HT", "m_Skill3_CD", "m_Skill3_HT", "m_Skill4_CD",
        "m_Skill4_HT", "m_Skill5_CD", "m_Skill5_HT", "m_Skill6_CD", "m_Skill6_HT", "m_Crit",
        "m_TouchDamage", "m_CritDamage", "m_AFAddDPS_On", "m_Upgrade_SD", "m_AFAddCoin_Off",
        "m_AFAddCoin_Ordinary", "m_AFAddCoin_On", "m_AFAddCoin_Boss", "m_AFAddCoin_Money",
        "m_MoneyShow", "m_AF10Coin_Ordinary", "m_PetDeathPossibility", "m_Holy_AD", "m_Level_SD",
        "m_PetDeathTime", "m_BossHP_SD", "m_BossTime_AD", "m_AFAddDPS_Off" };

    int m_Number;
    float m_Value;

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = OnItemClick;
    }

    int GetRow()
    {
        return Array.IndexOf(PxTapGameControl.instance.m_Clontrol.m_ArtifactField.m_AFItem, this);
    }

    void OnItemClick(GameObject i_go)
    {
        m_AFInfo.OpenUI(m_Number, GetRow());
    }

    /// <summary>
    /// The effect is column 4 plus column 6 for each level past the first; the bonus levels
    /// count only for artifacts above 9000 in column 3, as AFInfo shows them.
    /// </summary>
    public void SetInfor(int i_AFNumber)
    {
        ArtifactForm af = ArtifactForm.instance;
        int row = GetRow();
        m_Number = i_AFNumber;
        int bonus = (int.Parse(af.GetAFData(i_AFNumber, 3)) > 9000)
            ? (int)EquipmentFrom.instance.m_AFPoints[row] + (int)EquipmentFrom.instance.m_AllAFPoints + HeroForm.instance.m_ChangeBuffAFLeveUp : 0;
        m_Value = float.Parse(af.GetAFData(i_AFNumber, 4)) + (int.Parse(af.GetAFHave(row, 2)) - 1 + bonus) * float.Parse(af.GetAFData(i_AFNumber, 6));
        typeof(ArtifactForm).GetField(m_Field[i_AFNumber]).SetValue(af, m_Value);
        // A number outside 0..29 clears no field, so SetAbility only rebuilds the DPS of every row.
        m_AFInfo.SetAbility(-1);
        SetLang();
        gameObject.SetActive(true);
    }

    public void SetLang()
    {
        int row = GetRow();
        m_Name.text = TextLocalization.Language.text(ArtifactForm.instance.GetAFHave(row, 1));
        m_Lv.text = "Lv " + ArtifactForm.instance.GetAFHave(row, 2);
        m_Aby.text = "+" + m_Value + "%";
    }

    public void CloseUI()
    {
        gameObject.SetActive(false);
    }
}
