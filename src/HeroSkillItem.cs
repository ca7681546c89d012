using System;
using UnityEngine;

/// <summary>
/// Skill row of one of the six hero skills (its place in CharacterSkillField.m_HeroSkillItem):
/// once the hero reaches the skill's level, coin learns it and raises it one level at a time.
/// </summary>
public class HeroSkillItem : MonoBehaviour
{
    public UILabel m_Name;
    public UILabel m_Lv;
    public BuyLevelBtn m_BuyBtn;

    static readonly int[] m_NeedLv = { 10, 50, 100, 200, 300, 400 };

    void Start()
    {
        UIEventListener.Get(m_BuyBtn.gameObject).onClick = OnLearnClick;
    }

    int GetNumber()
    {
        return Array.IndexOf(PxTapGameControl.instance.m_Clontrol.m_CharacterSkillField.m_HeroSkillItem, this);
    }

    /// <summary>
    /// Skill names are "cohtap002", "cohtap004" ... "cohtap012" followed by the hero number.
    /// </summary>
    public static string NameKey(int i_Skill, int i_Hero)
    {
        return "cohtap" + (2 + 2 * i_Skill).ToString("000") + i_Hero;
    }

    /// <summary>
    /// The price of the next skill level: ten hero levels' worth at the needed level, and each
    /// skill level counts as ten hero levels more.
    /// </summary>
    static double GetCost(int i_Skill, int i_SkillLv)
    {
        return 50 * Math.Pow(1.075, m_NeedLv[i_Skill] + 10 * i_SkillLv);
    }

    public void SetItem(int i_Hero, int i_HeroLv, int i_SkillLv, double i_Coin)
    {
        int n = GetNumber();
        double cost = GetCost(n, i_SkillLv);
        m_Name.text = TextLocalization.Language.text(NameKey(n, i_Hero));
        m_Lv.text = "Lv " + i_SkillLv;
        // While the hero is below the needed level the button shows that level.
        m_BuyBtn.m_LevelTop.text = (i_HeroLv < m_NeedLv[n]) ? "Lv " + m_NeedLv[n] : "Lv +1";
        m_BuyBtn.m_LevelBot.text = ACValue.instance.SetString(cost);
        m_BuyBtn.SetButtonColor(i_HeroLv >= m_NeedLv[n] && i_Coin >= cost);
    }

    void OnLearnClick(GameObject i_go)
    {
        int n = GetNumber();
        int lv = HeroSkillForm.instance.GetSkillLv(n);
        double cost = GetCost(n, lv);
        if ((int)PxTapGameControl.instance.m_CharacterLV < m_NeedLv[n] || !PXSave.canAfford(InGameCurrency.coin, cost))
        {
            return;
        }
        PXSave.pay(InGameCurrency.coin, cost);
        HeroSkillForm.instance.m_SkillLv[n] = lv + 1;
        // The first level learns the skill: its button becomes ready to cast.
        if (HeroSkillForm.instance.GetSkillState(n) == 0)
        {
            HeroSkillForm.instance.m_SkillState[n] = 1;
        }
        PxTapGameControl.instance.m_Clontrol.m_HeroSkill[n].SetSkill(PxTapGameControl.instance.m_Character);
        PxTapGameControl.instance.UIUpdateNOW();
    }
}
