using System;
using UnityEngine;

/// <summary>
/// Hero row: buys HeroForm.m_LvUpxN levels with coin (999 buys as many as the coins pay for, up to
/// 999) and shows the hero level, the touch damage and the price.
/// </summary>
public class HeroItem : MonoBehaviour
{
    public UILabel m_Lv;
    public UILabel m_Damage;
    public BuyLevelBtn m_BuyBtn;

    void Start()
    {
        UIEventListener.Get(m_BuyBtn.gameObject).onClick = OnLevelUpClick;
    }

    public void SetItem(int i_Hero, int i_Level)
    {
        double cost;
        int count = BuyCount(HeroForm.instance.m_LvUpxN, HeroForm.instance.m_SpendCoin, PXSave.instance.coin, out cost);
        m_Lv.text = "Lv " + i_Level;
        m_Damage.text = ACValue.instance.SetString(HeroForm.instance.GetAllTouchDamage());
        m_BuyBtn.m_LevelTop.text = "Lv +" + count;
        m_BuyBtn.m_LevelBot.text = ACValue.instance.SetString(cost);
        m_BuyBtn.SetButtonColor(PXSave.canAfford(InGameCurrency.coin, cost));
    }

    /// <summary>
    /// Levels to buy and their price. The first level costs i_Price less the artifact upgrade
    /// discount (m_Upgrade_SD percent), and each further level 7.5 percent more. i_xN 999 counts
    /// the levels that i_Coin pays for, at least one.
    /// </summary>
    public static int BuyCount(int i_xN, double i_Price, double i_Coin, out double o_Cost)
    {
        double price = i_Price * (1 - ArtifactForm.instance.m_Upgrade_SD / 100);
        o_Cost = 0;
        int n = 0;
        while (n < i_xN && (i_xN != 999 || n == 0 || o_Cost + price <= i_Coin))
        {
            o_Cost += price;
            price *= 1.075;
            n++;
        }
        return n;
    }

    /// <summary>
    /// Each level raises the touch damage by 6 percent plus 1 and the next price by 7.5 percent.
    /// </summary>
    void OnLevelUpClick(GameObject i_go)
    {
        double cost;
        int count = BuyCount(HeroForm.instance.m_LvUpxN, HeroForm.instance.m_SpendCoin, PXSave.instance.coin, out cost);
        if (!PXSave.canAfford(InGameCurrency.coin, cost))
        {
            return;
        }
        PXSave.pay(InGameCurrency.coin, cost);
        PxTapGameControl.instance.m_CharacterLV = (int)PxTapGameControl.instance.m_CharacterLV + count;
        HeroForm.instance.m_AttackDamage = Math.Floor(HeroForm.instance.m_AttackDamage * Math.Pow(1.06, count)) + count;
        HeroForm.instance.m_SpendCoin = HeroForm.instance.m_SpendCoin * Math.Pow(1.075, count);
        GFX _fx = ObjectPool.instance.GetObj<GFX>("LevelUP");
        // The hero comes on the field a few seconds after the game starts.
        if (_fx != null && PxTapGameControl.instance.m_NowCharacter != null)
        {
            _fx.Setup(PxTapGameControl.instance.m_NowCharacter.transform.position);
        }
        PxTapGameControl.instance.UIUpdateNOW();
    }
}
