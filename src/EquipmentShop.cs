using UnityEngine;

/// <summary>
/// Equipment boxes for gems: one item for 30 gems or ten for 280. Each item is drawn from a
/// random group among that group's ids, legend (grade 3) at 5 percent, rare (2) at 25 and normal
/// (1) otherwise; it is added to the owned equipment and shown by EarnEquipment.
/// </summary>
public class EquipmentShop : MonoBehaviour
{
    public GameObject m_BuyOneBtn;
    public GameObject m_BuyTenBtn;
    public UILabel m_OneGemTxt;
    public UILabel m_TenGemTxt;
    public GameObject m_CloseBtn;
    public EarnEquipment m_EarnEM;

    const int m_OneGem = 30;
    const int m_TenGem = 280;
    /// <summary>
    /// First and last item id of each group, as the effects are pooled.
    /// </summary>
    static readonly int[] m_FirstId = { 100, 201, 301, 400, 501, 601 };
    static readonly int[] m_LastId = { 130, 211, 313, 410, 516, 610 };
    /// <summary>
    /// The server counts of the items drawn by grade, which the stock's share reports.
    /// </summary>
    static readonly string[] m_GradeStat = { "NormalWP", "RareWP", "LegendWP" };

    /// <summary>
    /// Called by EquipmentField.Start, since the shop may be hidden when the game starts.
    /// </summary>
    public void Init()
    {
        UIEventListener.Get(m_BuyOneBtn).onClick = go => Buy(1, m_OneGem);
        UIEventListener.Get(m_BuyTenBtn).onClick = go => Buy(10, m_TenGem);
        UIEventListener.Get(m_CloseBtn).onClick = go => gameObject.SetActive(false);
        m_OneGemTxt.text = m_OneGem.ToString();
        m_TenGemTxt.text = m_TenGem.ToString();
    }

    /// <summary>
    /// The shop badge shows while the gems pay for a box.
    /// </summary>
    public bool CheckisBuy()
    {
        return PXSave.canAfford(InGameCurrency.gem, m_OneGem);
    }

    void Buy(int i_Count, int i_Gem)
    {
        if (!PXSave.canAfford(InGameCurrency.gem, i_Gem))
        {
            TextEffect.Notice(TextLocalization.Language.text("cannotAffordGem"));
            return;
        }
        PXSave.pay(InGameCurrency.gem, i_Gem);
        ZallaDexLogin.GameServer.statsQuery(new ZallaDexLogin.StatsQuery(ZallaDexLogin.StatsAction.spend, "gem", i_Gem),
            new ZallaDexLogin.ZallaDexProfileCallback(PxTapGameControl.instance.NowUpdateUI));
        for (int i = 0; i < i_Count; i++)
        {
            int group = Random.Range(0, 6);
            string id = Random.Range(m_FirstId[group], m_LastId[group] + 1).ToString();
            int roll = Random.Range(0, 100);
            int grade = (roll < 5) ? 3 : (roll < 30) ? 2 : 1;
            EquipmentFrom.EarnEM(id, grade);
            ZallaDexLogin.GameServer.statsQuery(new ZallaDexLogin.StatsQuery(ZallaDexLogin.StatsAction.earn, m_GradeStat[grade - 1], 1),
                new ZallaDexLogin.ZallaDexProfileCallback(PxTapGameControl.instance.NowUpdateUI));
            m_EarnEM.m_Item[i].SetEMList(group, EquipmentInfo.FindEM(group, id), false);
        }
        m_EarnEM.SetBoxEM(i_Count);
        PxTapGameControl.instance.UIUpdateNOW();
    }
}
