using System;
using UnityEngine;

/// <summary>
/// Row of one pet (its place in SummonPetField.m_Item): shown once the pet before it is summoned.
/// Coin summons the pet (level 1) and then buys PetForm.m_LvUpxN levels; pet n's first level costs
/// 50 * 5^n and each level after it 7.5 percent more. A dead pet (state 3) cannot be levelled and
/// m_BtnText shows its revival countdown instead.
/// </summary>
public class PetItem : MonoBehaviour
{
    public UILabel m_Lv;
    public UILabel m_Dps;
    public UILabel m_BtnText;
    public GameObject m_EvoMark;
    public BuyLevelBtn m_BuyBtn;

    /// <summary>
    /// The level at which a pet learns its first skill.
    /// </summary>
    const int m_SkillLv = 10;

    void Start()
    {
        UIEventListener.Get(m_BuyBtn.gameObject).onClick = OnBuyClick;
    }

    int GetNumber()
    {
        return Array.IndexOf(PxTapGameControl.instance.m_Clontrol.m_SummonPetField.m_Item, this);
    }

    /// <summary>
    /// The live state of a pet at this level: 2 once it has learned a skill, otherwise 1.
    /// </summary>
    public int GetLearningSkills(int i_Level)
    {
        return (i_Level >= m_SkillLv) ? 2 : 1;
    }

    int GetCount(int n, int i_Level, int i_State, double i_Coin, out double o_Cost)
    {
        return HeroItem.BuyCount((i_State == 0) ? 1 : PetForm.instance.m_LvUpxN, 50 * Math.Pow(5, n) * Math.Pow(1.075, i_Level), i_Coin, out o_Cost);
    }

    public void SetItem(int i_Level, int i_State, double i_Coin, int i_Evolution)
    {
        int n = GetNumber();
        if (n > 0 && PetForm.instance.GetPetState(n - 1) == 0)
        {
            CloseUI();
            return;
        }
        double cost;
        int count = GetCount(n, i_Level, i_State, i_Coin, out cost);
        m_Lv.text = "Lv " + i_Level;
        m_Dps.text = ACValue.instance.SetString(PetForm.instance.GetDps(n));
        m_EvoMark.SetActive(i_Evolution > 0);
        m_BuyBtn.m_LevelBot.text = ACValue.instance.SetString(cost);
        if (i_State != 3)
        {
            m_BtnText.text = "Lv +" + count;
        }
        m_BuyBtn.SetButtonColor(i_State != 3 && i_Coin >= cost);
        gameObject.SetActive(true);
    }

    public void CloseUI()
    {
        gameObject.SetActive(false);
    }

    void OnBuyClick(GameObject i_go)
    {
        int n = GetNumber();
        int lv = PetForm.instance.GetLv(n);
        int state = PetForm.instance.GetPetState(n);
        double cost;
        int count = GetCount(n, lv, state, PXSave.instance.coin, out cost);
        if (state == 3 || !PXSave.canAfford(InGameCurrency.coin, cost))
        {
            return;
        }
        PXSave.pay(InGameCurrency.coin, cost);
        PetForm.instance.m_Lv[n] = lv + count;
        PetForm.instance.m_State[n] = GetLearningSkills(lv + count);
        PXSave.instance.Daily_PetLevel = PXSave.instance.Daily_PetLevel + count;
        if (state == 0)
        {
            PxTapGameControl.instance.m_PetCount++;
            PxTapGameControl.instance.m_Pet[n].OpenPet(2);
        }
        else
        {
            PxTapGameControl.instance.m_Pet[n].PetLevelUP();
        }
        PxTapGameControl.instance.UIUpdateNOW();
    }
}
