using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Gem mall: button i asks billing for the i-th of the six gem packs that PXInit registers. The
/// answer comes to OnTransactionCompleted, which PXInit gave billing; a pack id ends in its gem
/// count. coinUp and xpUp list the item ids that PXSave.FetchItem looks for.
/// </summary>
public class P5UI_210_Mall : MonoBehaviour
{
    public static List<string> coinUp = new List<string>();
    public static List<string> xpUp = new List<string>();

    public GameObject[] m_BuyBtn;

    static readonly string[] m_Product = { "tcoh.gem.10", "tcoh.gem.60", "tcoh.gem.120", "tcoh.gem.300", "tcoh.gem.600", "tcoh.gem.850" };

    void Start()
    {
        for (int i = 0; i < m_BuyBtn.Length; i++)
        {
            UIEventListener.Get(m_BuyBtn[i]).onClick = OnBuyClick;
        }
    }

    void OnBuyClick(GameObject i_go)
    {
        Loading.WaitShow();
        ZalladexIAP.IapController.instance.Purchase(m_Product[Array.IndexOf(m_BuyBtn, i_go)]);
    }

    /// <summary>
    /// An unpaid or failed purchase is refused with a notice; a paid one credits the pack's gems
    /// here and on the server.
    /// </summary>
    public static void OnTransactionCompleted(string error, string productId)
    {
        Loading.Hide();
        if (error != null)
        {
            TextEffect.Notice(TextLocalization.Language.text("EMtxt013"));
            return;
        }
        int gem = int.Parse(productId.Substring(productId.LastIndexOf('.') + 1));
        PXSave.earnCurrency(InGameCurrency.gem, gem);
        ZallaDexLogin.GameServer.statsQuery(new ZallaDexLogin.StatsQuery(ZallaDexLogin.StatsAction.earn, "gem", gem),
            new ZallaDexLogin.ZallaDexProfileCallback(PxTapGameControl.instance.NowUpdateUI));
        TextEffect.Notice(TextLocalization.Language.text("earn") + ' ' + gem.ToString("N0") + ' ' + TextLocalization.Language.text("gem"));
    }
}
